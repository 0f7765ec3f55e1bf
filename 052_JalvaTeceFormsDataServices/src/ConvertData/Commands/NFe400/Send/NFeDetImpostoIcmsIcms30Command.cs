/*
 * Converts one delimited text record into an ICMS30 XML element in the shared StringBuilder.
 * Execute splits the first line of Data on Separator and emits orig, CST and fields modBCST
 * through vICMSST. It then passes a group of indexes 9 to 11 and a group of indexes 12 to 14.
 * Errors inside the try are recorded through Engine.CreateError with NumberLine, and the finally
 * block appends the closing tag.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIcmsIcms30Command : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Zero-based positions; field 0 is not read. Indexes 3 to 8 are read directly, so a record
        /// needs at least nine fields before the groups are reached.
        /// </summary>
        private static readonly int orig = 1;
        private static readonly int CST = 2;
        private static readonly int modBCST = 3;
        private static readonly int pMVAST = 4;
        private static readonly int pRedBCST = 5;
        private static readonly int vBCST = 6;
        private static readonly int pICMSST = 7;
        private static readonly int vICMSST = 8;
        private static readonly int vBCFCPST = 9;
        private static readonly int pFCPST = 10;
        private static readonly int vFCPST = 11;
        private static readonly int vICMSDeson = 12;
        private static readonly int motDesICMS = 13;
        private static readonly int indDeduzDeson = 14;

        public NFeDetImpostoIcmsIcms30Command(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {

            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<ICMS30>");
                string[] lines = sr.ReadLine().Split(Separator);

                try
                {

                    AddTag("orig", lines[orig], sb, NotaDetImpostoICMS30, "<ICMS30>");

                    AddTag("CST", lines[CST], sb, NotaDetImpostoICMS30, "<ICMS30>");

                    AddTag("modBCST", lines[modBCST], sb, NotaDetImpostoICMS30, "<ICMS30>");

                    // The tag is optional, but the field must still be present, because
                    // lines[pMVAST] is evaluated before the call. The same holds for pRedBCST at
                    // index 5.
                    AddOptionalTag("pMVAST", lines[pMVAST], sb);

                    AddOptionalTag("pRedBCST", lines[pRedBCST], sb);

                    AddTag("vBCST", lines[vBCST], sb, NotaDetImpostoICMS30, "<ICMS30>");

                    AddTag("pICMSST", lines[pICMSST], sb, NotaDetImpostoICMS30, "<ICMS30>");

                    AddTag("vICMSST", lines[vICMSST], sb, NotaDetImpostoICMS30, "<ICMS30>");

                    AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMS30, "<ICMS30>", new Tag("vBCFCPST", lines, vBCFCPST, false), new Tag("pFCPST", lines, pFCPST, false), new Tag("vFCPST", lines, vFCPST, false));

                    // indDeduzDeson is the only Tag here built with true. The two groups are
                    // passed in separate calls, so each is handled on its own.
                    AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMS30, "<ICMS30>", new Tag("vICMSDeson", lines, vICMSDeson, false), new Tag("motDesICMS", lines, motDesICMS, false), new Tag("indDeduzDeson ", lines, indDeduzDeson, true));

                }
                catch (IndexOutOfRangeException e)
                {
                    // Tags appended before the missing field stay in sb. The finally block still
                    // appends </ICMS30>, leaving a closed but partial element.
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS30, "<ICMS30>", "",
                        "Faltou campos necessários", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS30, "<ICMS30>", "",
                        "Erro não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</ICMS30>");
                }
            }
        }



    }
}
