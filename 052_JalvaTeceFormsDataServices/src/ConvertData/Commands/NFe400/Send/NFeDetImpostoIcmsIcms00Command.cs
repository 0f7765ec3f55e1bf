/*
 * Converts one delimited text record into an ICMS00 XML element appended to the caller's
 * StringBuilder. Execute splits the first line of Data on Separator, emits orig through vICMS by
 * fixed position, then hands pFCP and vFCP to AddOptionalMandatoryTagGroup as one group. Failures
 * inside the try are reported through Engine.CreateError with NumberLine rather than escaping, and
 * the finally block closes the element.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIcmsIcms00Command : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Zero-based positions in the split record. Field 0 is never read here, so the required
        /// tags need at least seven fields (indexes 0 to 6).
        /// </summary>
        private static readonly int orig = 1;
        private static readonly int CST = 2;
        private static readonly int modBC = 3;
        private static readonly int vBC = 4;
        private static readonly int pICMS = 5;
        private static readonly int vICMS = 6;
        private static readonly int pFCP = 7;
        private static readonly int vFCP = 8;

        public NFeDetImpostoIcmsIcms00Command(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {

            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<ICMS00>");
                // Only the first line of Data is read. This split runs before the try, so an
                // exception from it is not turned into a transform error.
                string[] lines = sr.ReadLine().Split(Separator);

                try
                {
                    AddTag("orig", lines[orig], sb, NotaDetImpostoICMS00, "<ICMS00>");

                    AddTag("CST", lines[CST], sb, NotaDetImpostoICMS00, "<ICMS00>");

                    AddTag("modBC", lines[modBC], sb, NotaDetImpostoICMS00, "<ICMS00>");

                    AddTag("vBC", lines[vBC], sb, NotaDetImpostoICMS00, "<ICMS00>");

                    AddTag("pICMS", lines[pICMS], sb, NotaDetImpostoICMS00, "<ICMS00>");

                    AddTag("vICMS", lines[vICMS], sb, NotaDetImpostoICMS00, "<ICMS00>");


                    AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMS00, "<ICMS00>", new Tag("pFCP", lines, pFCP, false), new Tag("vFCP", lines, vFCP, false));
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS00, "<ICMS00>", "",
                        "Faltou campos necessários", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS00, "<ICMS00>", "",
                        "Erro não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</ICMS00>");
                }
            }
        }



    }
}
