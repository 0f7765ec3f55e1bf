/*
 * Converts one delimited text record into an ICMS20 XML element appended to the shared
 * StringBuilder. Execute splits the first line of Data on Separator and emits orig through vICMS
 * by fixed position. It then passes two groups: vBCFCP, pFCP and vFCP, followed by vICMSDeson,
 * motDesICMS and indDeduzDeson. Failures inside the try are reported through Engine.CreateError
 * with NumberLine, and the finally block closes the element.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIcmsIcms20Command : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Zero-based positions in the split record; field 0 is not read. The directly indexed tags
        /// end at vICMS, index 7, so a record needs at least eight fields to avoid the
        /// IndexOutOfRangeException handler.
        /// </summary>
        private static readonly int orig = 1;
        private static readonly int CST = 2;
        private static readonly int modBC = 3;
        private static readonly int pRedBC = 4;
        private static readonly int vBC = 5;
        private static readonly int pICMS = 6;
        private static readonly int vICMS = 7;
        private static readonly int vBCFCP = 8;
        private static readonly int pFCP = 9;
        private static readonly int vFCP = 10;
        private static readonly int vICMSDeson = 11;
        private static readonly int motDesICMS = 12;
        private static readonly int indDeduzDeson = 13;

        public NFeDetImpostoIcmsIcms20Command(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {

            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<ICMS20>");
                string[] lines = sr.ReadLine().Split(Separator);

                try
                {
                    AddTag("orig", lines[orig], sb, NotaDetImpostoICMS20, "<ICMS20>");

                    AddTag("CST", lines[CST], sb, NotaDetImpostoICMS20, "<ICMS20>");

                    AddTag("modBC", lines[modBC], sb, NotaDetImpostoICMS20, "<ICMS20>");

                    AddTag("pRedBC", lines[pRedBC], sb, NotaDetImpostoICMS20, "<ICMS20>");

                    AddTag("vBC", lines[vBC], sb, NotaDetImpostoICMS20, "<ICMS20>");

                    AddTag("pICMS", lines[pICMS], sb, NotaDetImpostoICMS20, "<ICMS20>");

                    AddTag("vICMS", lines[vICMS], sb, NotaDetImpostoICMS20, "<ICMS20>");

                    AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMS20, "<ICMS20>", new Tag("vBCFCP", lines, vBCFCP, false), new Tag("pFCP", lines, pFCP, false), new Tag("vFCP", lines, vFCP, false));

                    // The third Tag in this group is built with true where the others use false.
                    // That flag is the only per-tag difference passed to
                    // AddOptionalMandatoryTagGroup here.
                    AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMS20, "<ICMS20>", new Tag("vICMSDeson", lines, vICMSDeson, false), new Tag("motDesICMS", lines, motDesICMS, false), new Tag("indDeduzDeson ", lines, indDeduzDeson, true));

                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS20, "<ICMS20>", "",
                        "Faltou campos necessários", e.Message));
                }
                catch (Exception e)
                {
                    // Any other exception, such as one raised inside the Add helpers, is logged as
                    // unidentified. Neither catch rethrows.
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS20, "<ICMS20>", "",
                        "Erro não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</ICMS20>");
                }
            }
        }



    }
}
