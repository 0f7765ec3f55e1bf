/*
 * Opens a <comb> element from the first line of Data and writes fields 1–9 as its leading children
 * without closing it. The matching </comb> is appended by NFeDetProdCombFooterCommand. cProdANP,
 * descANP and UFCons go through AddTag with section NotaDetCombustivel, and the six fields between
 * them go through AddOptionalTag. Errors while writing are recorded via Engine.CreateError and
 * swallowed.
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
    public class NFeDetProdCombHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Record positions. UFCons at index 9 means a line needs 10 fields to be read completely.
        /// </summary>
        private static readonly int cProdANP = 1,
            descANP = 2,
            pGLP = 3,
            pGNn = 4,
            pGNi = 5,
            vPart = 6,
            CODIF = 7,
            qTemp = 8,
            UFCons = 9;

        public NFeDetProdCombHeaderCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(Data))
            {
                sb.Append("<comb>");
                string[] arr = sr.ReadLine().Split(Separator);

                try
                {
                    AddTag("cProdANP", arr[cProdANP], sb, AbstractTransformToXmlNFe400.NotaDetCombustivel, "<comb>");
                    AddTag("descANP", arr[descANP], sb, AbstractTransformToXmlNFe400.NotaDetCombustivel, "<comb>");
                    // Fields 3–8 are still indexed directly, so even an optional field missing
                    // from a short line raises IndexOutOfRangeException here.
                    AddOptionalTag("pGLP", arr[pGLP], sb);
                    AddOptionalTag("pGNn", arr[pGNn], sb);
                    AddOptionalTag("pGNi", arr[pGNi], sb);
                    AddOptionalTag("vPart", arr[vPart], sb);
                    AddOptionalTag("CODIF", arr[CODIF], sb);
                    AddOptionalTag("qTemp", arr[qTemp], sb);
                    AddTag("UFCons", arr[UFCons], sb, AbstractTransformToXmlNFe400.NotaDetCombustivel, "<comb>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // There is no finally here, unlike the CIDE and encerrante commands, so this
                    // command never writes a closing tag, whether or not an error occurs.
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetCombustivel, "<comb>", "", "Faltou campos necessários", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetCombustivel, "<comb>", "", "Erro não identificado", e.Message));
                }
            }
        }
    }
}
