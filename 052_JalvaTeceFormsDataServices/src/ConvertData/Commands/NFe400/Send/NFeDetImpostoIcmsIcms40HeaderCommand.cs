/*
 * Writes the opening of an ICMS40 element from one separator-delimited text line. It appends
 * <ICMS40>, splits the first line of Data, and writes orig and CST as required tags. It then
 * passes the three desoneration columns to AddOptionalMandatoryTagGroup. Failures inside the try
 * go to Engine.CreateError with the line number instead of being thrown. No closing tag is
 * appended here, so the element is still open when Execute returns.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIcmsIcms40HeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Column positions in the split line. Index 0 is never read by Execute.
        /// </summary>
        private static readonly int orig = 1;
        private static readonly int CST = 2;
        private static readonly int vICMSDeson = 3;
        private static readonly int motDesICMS = 4;
        private static readonly int indDeduzDeson = 5;

        public NFeDetImpostoIcmsIcms40HeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<ICMS40>");

                // Only the first line of Data is used. This split sits outside the try, so an
                // exception here reaches the caller with <ICMS40> already in sb.
                string[] Campo = sr.ReadLine().Split(Separator);

                try
                {
                    AddTag("orig", Campo[orig], sb, NotaDetImpostoICMS40, "<ICMS40>");
                    AddTag("CST", Campo[CST], sb, NotaDetImpostoICMS40, "<ICMS40>");
                    AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMS40, "<ICMS40>",
                        new Tag("vICMSDeson", Campo, vICMSDeson, OptionalMandatoryTag),
                        new Tag("motDesICMS", Campo, motDesICMS, OptionalMandatoryTag),
                        new Tag("indDeduzDeson ", Campo, indDeduzDeson, OptionalTag)
                        );
                }
                catch (System.IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS40, "<ICMS40>", "",UploadStrings.errorNeededTags, e.Message));
                }
                catch (System.Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS40, "<ICMS40>", "", UploadStrings.errorUnknownError, e.Message));
                }
            }
        }
    }
}
