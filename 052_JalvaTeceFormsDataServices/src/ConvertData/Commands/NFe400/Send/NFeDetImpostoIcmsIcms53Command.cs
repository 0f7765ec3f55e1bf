/*
 * Converts one delimited text line into a closed ICMS53 element. After the opening tag, orig and
 * CST are written as required tags. Every other column, 3 through 10 in order, goes through the
 * AddOptionalTag overload that takes the whole field array and an index. Errors caught in the try
 * go to Engine.CreateError, and the finally block appends </ICMS53> in every caught case.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    internal class NFeDetImpostoIcmsIcms53Command : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int orig = 1;
        private static readonly int CST = 2;
        private static readonly int qBCMono = 3;
        private static readonly int adRemICMS = 4;
        private static readonly int vICMSMonoOp = 5;
        private static readonly int pDif = 6;
        private static readonly int vICMSMonoDif = 7;
        private static readonly int vICMSMono = 8;
        private static readonly int qBCMonoDif = 9;
        private static readonly int adRemICMSDif = 10;

        public NFeDetImpostoIcmsIcms53Command(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<ICMS53>");

                // Only the first line is read. An exception from this split is outside the try, so
                // it is not reported through Engine.CreateError and the closing tag is not
                // appended.
                string[] Campo = sr.ReadLine().Split(Separator);

                try
                {
                    // orig and CST are indexed directly. A line with fewer than three fields
                    // throws here and reports errorNeededTags before any optional tag is written.
                    AddTag("orig", Campo[orig], sb, NotaDetImpostoICMS53, "<ICMS53>");
                    AddTag("CST", Campo[CST], sb, NotaDetImpostoICMS53, "<ICMS53>");
                    AddOptionalTag("qBCMono", Campo, qBCMono, sb);
                    AddOptionalTag("adRemICMS", Campo, adRemICMS, sb);
                    AddOptionalTag("vICMSMonoOp", Campo, vICMSMonoOp, sb);
                    AddOptionalTag("pDif", Campo, pDif, sb);
                    AddOptionalTag("vICMSMonoDif", Campo, vICMSMonoDif, sb);
                    AddOptionalTag("vICMSMono", Campo, vICMSMono, sb);
                    AddOptionalTag("qBCMonoDif", Campo, qBCMonoDif, sb);
                    AddOptionalTag("adRemICMSDif", Campo, adRemICMSDif, sb);
                }
                catch (System.IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS53, "<ICMS53>", "", UploadStrings.errorNeededTags, e.Message));
                }
                catch (System.Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS53, "<ICMS53>", "", UploadStrings.errorUnknownError, e.Message));
                }
                finally
                {
                    sb.Append("</ICMS53>");
                }
            }
        }
    }
}
