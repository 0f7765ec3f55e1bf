/*
 * Writes one <med> element from Data with cProdANVISA, an optional xMotivoIsencao and vPMC, in
 * that output order even though vPMC has the lower field index. cProdANVISA and vPMC go through
 * AddTag with section NotaDetMedicamento. Exceptions while writing are recorded through
 * Engine.CreateError, and the closing </med> is appended in finally.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;
using static JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetProdMedCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int cProdANVISA = 1,
            vPMC = 2,
            xMotivoIsencao = 3;

        public NFeDetProdMedCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(Data))
            {
                sb.Append("<med>");
                var line = sr.ReadLine();
                // The fields come from splitting all of Data. The line read just above is not
                // used.
                string[] arr = Data.Split(Separator);

                try
                {
                    AddTag("cProdANVISA", arr[cProdANVISA], sb, NotaDetMedicamento, "<med>");

                    // xMotivoIsencao is read only when field 3 exists. A record with 3 fields
                    // (indexes 0–2) skips it and still writes vPMC.
                    if (arr.Length > xMotivoIsencao)
                        AddOptionalTag("xMotivoIsencao", arr[xMotivoIsencao], sb);

                    AddTag("vPMC", arr[vPMC], sb, NotaDetMedicamento, "<med>");

                }
                catch (IndexOutOfRangeException e)
                {
                    // A record without field 1 or 2 is reported here as missing fields, and </med>
                    // is still appended by finally.
                    Engine.CreateError(new TransformError(NumberLine,
                                    NotaDetMedicamento,
                                    "<med>",
                                    "",
                                    "Faltou campos necessários",
                                    e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine,
                            NotaDetMedicamento,
                            "<med>",
                            "",
                            "Erro não identificado",
                            e.Message));
                }
                finally
                {
                    sb.Append("</med>");
                }
            }
        }
    }
}
