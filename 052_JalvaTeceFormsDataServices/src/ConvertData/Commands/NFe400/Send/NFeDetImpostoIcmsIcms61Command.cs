/*
 * Converts one delimited text line into a closed ICMS61 element. orig, CST, adRemICMSRet and
 * vICMSMonoRet are written as required tags, and qBCMonoRet as an optional one. Errors caught in
 * the try go to Engine.CreateError, and the finally block appends </ICMS61>.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    internal class NFeDetImpostoIcmsIcms61Command : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int orig = 1;
        private static readonly int CST = 2;
        private static readonly int adRemICMSRet = 3;
        private static readonly int vICMSMonoRet = 4;
        private static readonly int qBCMonoRet = 5;

        public NFeDetImpostoIcmsIcms61Command(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<ICMS61>");

                string[] Campo = sr.ReadLine().Split(Separator);

                try
                {
                    AddTag("orig", Campo[orig], sb, NotaDetImpostoICMS61, "<ICMS61>");
                    AddTag("CST", Campo[CST], sb, NotaDetImpostoICMS61, "<ICMS61>");
                    // qBCMonoRet (column 5) is written before adRemICMSRet and vICMSMonoRet
                    // (columns 3 and 4), so output order differs from column order. Those two
                    // required columns are indexed directly: a line of 4 fields (indices 0 to 3)
                    // throws at vICMSMonoRet and reports errorNeededTags.
                    AddOptionalTag("qBCMonoRet", Campo, qBCMonoRet, sb);
                    AddTag("adRemICMSRet", Campo[adRemICMSRet], sb, NotaDetImpostoICMS61, "<ICMS61>");
                    AddTag("vICMSMonoRet", Campo[vICMSMonoRet], sb, NotaDetImpostoICMS61, "<ICMS61>");
                }
                catch (System.IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS61, "<ICMS61>", "", UploadStrings.errorNeededTags, e.Message));
                }
                catch (System.Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS61, "<ICMS61>", "", UploadStrings.errorUnknownError, e.Message));
                }
                finally
                {
                    sb.Append("</ICMS61>");
                }
            }
        }
    }
}
