/*
 * Converts one delimited text line into a complete ICMS51 element. Execute appends the opening tag
 * and splits the first line of Data into fields by column position. It writes orig and CST as
 * required tags, the other single values as optional tags, and two FCP groups through
 * AddOptionalMandatoryTagGroup. The finally block always appends </ICMS51>, so the element is
 * closed even when an exception stops the writing partway and the error goes to
 * Engine.CreateError.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIcmsIcms51Command : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Column positions in the split line. cBenefRBC is the last column, but its tag is written
        /// third among the optional ones.
        /// </summary>
        private static readonly int orig = 1;
        private static readonly int CST = 2;
        private static readonly int modBC = 3;
        private static readonly int pRedBC = 4;
        private static readonly int vBC = 5;
        private static readonly int pICMS = 6;
        private static readonly int vICMSOp = 7;
        private static readonly int pDif = 8;
        private static readonly int vICMSDif = 9;
        private static readonly int vICMS = 10;
        private static readonly int vBCFCP = 11;
        private static readonly int pFCP = 12;
        private static readonly int vFCP = 13;
        private static readonly int pFCPDif = 14;
        private static readonly int vFCPDif = 15;
        private static readonly int vFCPEfet = 16;
        private static readonly int cBenefRBC = 17;

        public NFeDetImpostoIcmsIcms51Command(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<ICMS51>");

                string[] Campo = sr.ReadLine().Split(Separator);

                try
                {
                    AddTag("orig", Campo[orig], sb, NotaDetImpostoICMS51, "<ICMS51>");
                    AddTag("CST", Campo[CST], sb, NotaDetImpostoICMS51, "<ICMS51>");
                    // This overload indexes Campo directly. A line shorter than the index throws
                    // IndexOutOfRangeException, which skips every later tag and reports
                    // errorNeededTags.
                    AddOptionalTag("modBC", Campo[modBC], sb);
                    AddOptionalTag("pRedBC", Campo[pRedBC], sb);
                    // Output order follows the calls, not the columns: cBenefRBC (column 17) comes
                    // right after pRedBC (column 4). This overload receives the whole array and
                    // the index, so the bounds decision is left to the helper.
                    AddOptionalTag("cBenefRBC", Campo, cBenefRBC, sb);
                    AddOptionalTag("vBC", Campo[vBC], sb);
                    AddOptionalTag("pICMS", Campo[pICMS], sb);
                    AddOptionalTag("vICMSOp", Campo[vICMSOp], sb);
                    AddOptionalTag("pDif", Campo[pDif], sb);
                    AddOptionalTag("vICMSDif", Campo[vICMSDif], sb);
                    AddOptionalTag("vICMS", Campo[vICMS], sb);
                    AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMS51, "<ICMS51>",
                        new Tag("vBCFCP", Campo, vBCFCP, OptionalMandatoryTag),
                        new Tag("pFCP", Campo, pFCP, OptionalMandatoryTag),
                        new Tag("vFCP", Campo, vFCP, OptionalMandatoryTag)
                        );
                    // The last member of this group is flagged OptionalTag rather than
                    // OptionalMandatoryTag, so the helper gets it with a different flag from the
                    // other two.
                    AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMS51, "<ICMS51>",
                        new Tag("pFCPDif", Campo, pFCPDif, OptionalMandatoryTag),
                        new Tag("vFCPDif", Campo, vFCPDif, OptionalMandatoryTag),
                        new Tag("vFCPEfet", Campo, vFCPEfet, OptionalTag)
                        );
                }
                catch (System.IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS51, "<ICMS51>", "", UploadStrings.errorNeededTags, e.Message));
                }
                catch (System.Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS51, "<ICMS51>", "", UploadStrings.errorUnknownError, e.Message));
                }
                finally
                {
                    sb.Append("</ICMS51>");
                }
            }
        }
    }
}
