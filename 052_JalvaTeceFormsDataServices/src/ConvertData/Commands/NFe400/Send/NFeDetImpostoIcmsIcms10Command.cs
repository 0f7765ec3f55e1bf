/*
 * Converts one delimited text record into an ICMS10 XML element appended to the shared
 * StringBuilder. Execute splits the first line of Data on Separator and writes fields 1 to 6 one
 * by one. It then writes a group of fields 7 to 9, fields 10 to 15 one by one, and groups of
 * fields 16 to 18 and 19 to 20. Errors inside the try are recorded with Engine.CreateError and
 * NumberLine, and the finally block closes the element even when a field is missing.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIcmsIcms10Command : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Zero-based positions 1 to 20 in the split record; field 0 is not read. Directly indexed
        /// tags go up to index 15 (vICMSST), so a shorter record ends in the
        /// IndexOutOfRangeException handler.
        /// </summary>
        private static readonly int orig = 1;
        private static readonly int CST = 2;
        private static readonly int modBC = 3;
        private static readonly int vBC = 4;
        private static readonly int pICMS = 5;
        private static readonly int vICMS = 6;
        private static readonly int vBCFCP = 7;
        private static readonly int pFCP = 8;
        private static readonly int vFCP = 9;
        private static readonly int modBCST = 10;
        private static readonly int pMVAST = 11;
        private static readonly int pRedBCST = 12;
        private static readonly int vBCST = 13;
        private static readonly int pICMSST = 14;
        private static readonly int vICMSST = 15;
        private static readonly int vBCFCPST = 16;
        private static readonly int pFCPST = 17;
        private static readonly int vFCPST = 18;
        private static readonly int vICMSSTDeson = 19;
        private static readonly int motDesICMSST = 20;

        public NFeDetImpostoIcmsIcms10Command(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {

            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<ICMS10>");
                string[] lines = sr.ReadLine().Split(Separator);

                try
                {
                    AddTag("orig", lines[orig], sb, NotaDetImpostoICMS10, "<ICMS10>");

                    AddTag("CST", lines[CST], sb, NotaDetImpostoICMS10, "<ICMS10>");

                    AddTag("modBC", lines[modBC], sb, NotaDetImpostoICMS10, "<ICMS10>");

                    AddTag("vBC", lines[vBC], sb, NotaDetImpostoICMS10, "<ICMS10>");

                    AddTag("pICMS", lines[pICMS], sb, NotaDetImpostoICMS10, "<ICMS10>");

                    AddTag("vICMS", lines[vICMS], sb, NotaDetImpostoICMS10, "<ICMS10>");

                    AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMS10, "<ICMS10>", new Tag("vBCFCP", lines, vBCFCP, false), new Tag("pFCP", lines, pFCP, false), new Tag("vFCP", lines, vFCP, false));

                    AddTag("modBCST", lines[modBCST], sb, NotaDetImpostoICMS10, "<ICMS10>");

                    // This overload receives a value that has already been read. So even though
                    // pMVAST is optional, the record must reach index 11, and a shorter one jumps
                    // straight to the IndexOutOfRangeException handler.
                    AddOptionalTag("pMVAST", lines[pMVAST], sb);

                    AddOptionalTag("pRedBCST", lines[pRedBCST], sb);

                    AddTag("vBCST", lines[vBCST], sb, NotaDetImpostoICMS10, "<ICMS10>");

                    AddTag("pICMSST", lines[pICMSST], sb, NotaDetImpostoICMS10, "<ICMS10>");

                    AddTag("vICMSST", lines[vICMSST], sb, NotaDetImpostoICMS10, "<ICMS10>");

                    AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMS10, "<ICMS10>", new Tag("vBCFCPST", lines, vBCFCPST, false), new Tag("pFCPST", lines, pFCPST, false), new Tag("vFCPST", lines, vFCPST, false));

                    // Fields 19 and 20 are passed as one group. Only the array and the indexes go
                    // to the Tag objects, so no indexing happens in this line itself.
                    AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMS10, "<ICMS10>", new Tag("vICMSSTDeson", lines, vICMSSTDeson, false), new Tag("motDesICMSST", lines, motDesICMSST, false));
                }
                catch (IndexOutOfRangeException e)
                {
                    // Whatever was appended before the failing field stays in sb. The error
                    // therefore leaves a partial ICMS10 element, which the finally block still
                    // closes.
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS10, "<ICMS10>", "",
                        "Faltou campos necessários", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS10, "<ICMS10>", "",
                        "Erro não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</ICMS10>");
                }
            }
        }



    }
}
