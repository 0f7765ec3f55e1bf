/*
 * Writes a self-contained tarifa element from the first line of Data, split on Separator. Field 1
 * becomes CL, field 2 becomes cTar through AddOptionalTag, and field 3 becomes vTar. Failures are
 * recorded against ConhecimentoAereoTarifa with the "<tarifa>" tag. The end tag is appended in
 * finally, so the element is always closed before Execute returns.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormAereoTarifaCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int CL = 1;
        private static readonly int cTar = 2;
        private static readonly int vTar = 3;

        public CTeInfCTeNormAereoTarifaCommand(string data)
            : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader strReader = new StringReader(Data))
            {
                sb.Append("<tarifa>");

                string[] lineSplit = strReader.ReadLine().Split(Separator);
                try
                {
                    AddTag("CL", lineSplit[CL], sb, ConhecimentoAereo, "<aereo>");
                    // cTar is the only field here passed through AddOptionalTag; CL and vTar go
                    // through AddTag with a section constant and parent tag.
                    AddOptionalTag("cTar", lineSplit[cTar], sb);
                    AddTag("vTar", lineSplit[vTar], sb, ConhecimentoAereo, "<aereo>");
                }
                catch (IndexOutOfRangeException error)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAereoTarifa, "<tarifa>", "", "Falta Campos", error.Message));
                }
                catch (Exception error)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAereoTarifa, "<tarifa>", "", "Problema não identificado", error.Message));
                }
                finally
                {
                    // Placed in finally so a short line, for example one with only CL present,
                    // still leaves a balanced tarifa element in sb.
                    sb.Append("</tarifa>");
                }
            }
        }
    }
}
