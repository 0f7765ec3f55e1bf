/*
 * Converts one delimited text line into a closed ICMS70 element built from columns 1 to 24.
 * Required tags and the single optional tags index Campo directly. Four groups go through
 * AddOptionalMandatoryTagGroup at fixed points in the output. A short line throws
 * IndexOutOfRangeException at the first missing directly indexed column, which stops the writing
 * and reports errorNeededTags. Other exceptions report errorUnknownError. The finally block
 * appends </ICMS70> in every caught case.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIcmsIcms70Command : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Column positions in the split line, mostly in the order the tags are written. The
        /// exception is indDeduzDeson (24), which is written with the group at 20 and 21, before
        /// columns 22 and 23.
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
        private static readonly int modBCST = 11;
        private static readonly int pMVAST = 12;
        private static readonly int pRedBCST = 13;
        private static readonly int vBCST = 14;
        private static readonly int pICMSST = 15;
        private static readonly int vICMSST = 16;
        private static readonly int vBCFCPST = 17;
        private static readonly int pFCPST = 18;
        private static readonly int vFCPST = 19;
        private static readonly int vICMSDeson = 20;
        private static readonly int motDesICMS = 21;
        private static readonly int vICMSSTDeson = 22;
        private static readonly int motDesICMSST = 23;
        private static readonly int indDeduzDeson = 24;

        public NFeDetImpostoIcmsIcms70Command(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<ICMS70>");

                string[] Campo = sr.ReadLine().Split(Separator);

                try
                {
                    AddTag("orig", Campo[orig], sb, NotaDetImpostoICMS70, "<ICMS70>");
                    AddTag("CST", Campo[CST], sb, NotaDetImpostoICMS70, "<ICMS70>");
                    // modBC through vICMS are required here and indexed directly, so a line with
                    // fewer than 8 fields fails by column 7 at the latest.
                    AddTag("modBC", Campo[modBC], sb, NotaDetImpostoICMS70, "<ICMS70>");
                    AddTag("pRedBC", Campo[pRedBC], sb, NotaDetImpostoICMS70, "<ICMS70>");
                    AddTag("vBC", Campo[vBC], sb, NotaDetImpostoICMS70, "<ICMS70>");
                    AddTag("pICMS", Campo[pICMS], sb, NotaDetImpostoICMS70, "<ICMS70>");
                    AddTag("vICMS", Campo[vICMS], sb, NotaDetImpostoICMS70, "<ICMS70>");
                    // This FCP group sits between vICMS and modBCST, so the order of these calls
                    // fixes where it appears in the XML.
                    AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMS70, "<ICMS70>",
                        new Tag("vBCFCP", Campo, vBCFCP, OptionalMandatoryTag),
                        new Tag("pFCP", Campo, pFCP, OptionalMandatoryTag),
                        new Tag("vFCP", Campo, vFCP, OptionalMandatoryTag)
                        );
                    // Because of this direct index, every line has to reach column 11 even when
                    // the FCP group above is empty. A line of 11 fields (indices 0 to 10) throws
                    // here, after the group call.
                    AddTag("modBCST", Campo[modBCST], sb, NotaDetImpostoICMS70, "<ICMS70>");
                    // pMVAST and pRedBCST are written as optional, but they are still indexed
                    // directly, so the line must contain their columns.
                    AddOptionalTag("pMVAST", Campo[pMVAST], sb);
                    AddOptionalTag("pRedBCST", Campo[pRedBCST], sb);
                    AddTag("vBCST", Campo[vBCST], sb, NotaDetImpostoICMS70, "<ICMS70>");
                    AddTag("pICMSST", Campo[pICMSST], sb, NotaDetImpostoICMS70, "<ICMS70>");
                    AddTag("vICMSST", Campo[vICMSST], sb, NotaDetImpostoICMS70, "<ICMS70>");
                    AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMS70, "<ICMS70>",
                        new Tag("vBCFCPST", Campo, vBCFCPST, OptionalMandatoryTag),
                        new Tag("pFCPST", Campo, pFCPST, OptionalMandatoryTag),
                        new Tag("vFCPST", Campo, vFCPST, OptionalMandatoryTag)
                        );
                    // The third tag is flagged OptionalTag, unlike the two before it, so the
                    // helper gets a different flag for indDeduzDeson.
                    AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMS70, "<ICMS70>",
                        new Tag("vICMSDeson", Campo, vICMSDeson, OptionalMandatoryTag),
                        new Tag("motDesICMS", Campo, motDesICMS, OptionalMandatoryTag),
                        new Tag("indDeduzDeson ", Campo, indDeduzDeson, OptionalTag)
                        );
                    // This is the last group, columns 22 and 23. The highest column read anywhere
                    // is 24, so a line that holds every field has 25 fields.
                    AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMS70, "<ICMS70>",
                        new Tag("vICMSSTDeson", Campo, vICMSSTDeson, OptionalMandatoryTag),
                        new Tag("motDesICMSST", Campo, motDesICMSST, OptionalMandatoryTag)
                        );
                }
                catch (System.IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS70, "<ICMS70>", "", UploadStrings.errorNeededTags, e.Message));
                }
                catch (System.Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS70, "<ICMS70>", "", UploadStrings.errorUnknownError, e.Message));
                }
                finally
                {
                    sb.Append("</ICMS70>");
                }
            }
        }
    }
}
