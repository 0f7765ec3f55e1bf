/*
 * Writes the opening tag and contents of an ICMS60 element from one delimited text line, and
 * leaves the element open. The matching </ICMS60> comes from NFeDetImpostoIcmsIcms60FooterCommand,
 * which has to run afterwards. orig and CST are required. Four single optional columns are written
 * only when the line is long enough to hold them. The remaining columns go through
 * AddOptionalMandatoryTagGroup in two groups. Exceptions in the try are reported to
 * Engine.CreateError and not rethrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIcmsIcms60HeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int orig = 1;
        private static readonly int CST = 2;
        private static readonly int vBCSTRet = 3;
        private static readonly int pST = 4;
        private static readonly int vICMSSTRet = 5;
        private static readonly int vBCFCPSTRet = 6;
        private static readonly int pFCPSTRet = 7;
        private static readonly int vFCPSTRet = 8;
        private static readonly int pRedBCEfet = 9;
        private static readonly int vBCEfet = 10;
        private static readonly int pICMSEfet = 11;
        private static readonly int vICMSEfet = 12;
        private static readonly int vICMSSubstituto = 13;

        public NFeDetImpostoIcmsIcms60HeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<ICMS60>");

                string[] Campo = sr.ReadLine().Split(Separator);

                try
                {
                    AddTag("orig", Campo[orig], sb, NotaDetImpostoICMS60, "<ICMS60>");
                    AddTag("CST", Campo[CST], sb, NotaDetImpostoICMS60, "<ICMS60>");

                    // Each length guard keeps the direct-index AddOptionalTag from throwing on a
                    // short line. Example: a line of 4 fields (indices 0 to 3) writes vBCSTRet at
                    // 3 and skips pST, vICMSSubstituto and vICMSSTRet.
                    if (Campo.Length > vBCSTRet)
                    {
                        AddOptionalTag("vBCSTRet", Campo[vBCSTRet], sb);
                    }

                    if (Campo.Length > pST)
                    {
                        AddOptionalTag("pST", Campo[pST], sb);
                    }

                    // vICMSSubstituto comes from column 13, the highest index, but it is written
                    // before vICMSSTRet (column 5), because tag order follows the calls.
                    if (Campo.Length > vICMSSubstituto)
                    {
                        AddOptionalTag("vICMSSubstituto", Campo[vICMSSubstituto], sb);
                    }

                    if (Campo.Length > vICMSSTRet)
                    {
                        AddOptionalTag("vICMSSTRet", Campo[vICMSSTRet], sb);
                    }
                    // The group calls have no length check. Each Tag receives the array and an
                    // index, so bounds handling is left to Tag and the helper.
                    AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMS60, "<ICMS60>",
                        new Tag("vBCFCPSTRet", Campo, vBCFCPSTRet, OptionalMandatoryTag),
                        new Tag("pFCPSTRet", Campo, pFCPSTRet, OptionalMandatoryTag),
                        new Tag("vFCPSTRet", Campo, vFCPSTRet, OptionalMandatoryTag)
                        );
                    AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMS60, "<ICMS60>",
                        new Tag("pRedBCEfet", Campo, pRedBCEfet, OptionalMandatoryTag),
                        new Tag("vBCEfet", Campo, vBCEfet, OptionalMandatoryTag),
                        new Tag("pICMSEfet", Campo, pICMSEfet, OptionalMandatoryTag),
                        new Tag("vICMSEfet", Campo, vICMSEfet, OptionalMandatoryTag)
                        );
                }
                catch (System.IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS60, "<ICMS60>", "", UploadStrings.errorNeededTags, e.Message));
                }
                catch (System.Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS60, "<ICMS60>", "", UploadStrings.errorUnknownError, e.Message));
                }
            }
        }
    }
}
