/*
 * Converts one text line into a gTribRegular element with eight values, written in a fixed order
 * from fields 1 through 8. The values are a CST code, a class code, and an effective aliquot and
 * tax amount for each of IBSUF, IBSMun and CBS. Each value goes through AddTag under the
 * NotaDetImpostogIBSCBSgTribRegular constant. Any exception is logged through Engine.CreateError
 * with NumberLine rather than rethrown, and the closing tag is appended in a finally block, so the
 * element is closed even when the content is partial.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostogIBSCBSgTribRegularCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions 1 to 8 of the split line. A complete line needs nine fields, and index 0 is
        /// not read.
        /// </summary>
        private static readonly int CSTReg = 1;
        private static readonly int cClassTribReg = 2;
        private static readonly int pAliqEfetRegIBSUF = 3;
        private static readonly int vTribRegIBSUF = 4;
        private static readonly int pAliqEfetRegIBSMun = 5;
        private static readonly int vTribRegIBSMun = 6;
        private static readonly int pAliqEfetRegCBS = 7;
        private static readonly int vTribRegCBS = 8;

        public NFeDetImpostogIBSCBSgTribRegularCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {

            using (System.IO.StringReader yc = new System.IO.StringReader(this.Data))
            {
                // The tag is opened before the try so that the finally block always has a matching
                // element to close.
                sb.Append("<gTribRegular>");
                string[] args = yc.ReadLine().Split(AbstractTransformToXml.Separator);
                try
                {
                    // Tags are added one by one. With a six-field line, CSTReg through
                    // vTribRegIBSUF (indices 1 to 4) and pAliqEfetRegIBSMun (index 5) are written,
                    // then args[6] throws and the remaining three are skipped.
                    AddTag("CSTReg", args[CSTReg], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgTribRegular, "<gTribRegular>");
                    AddTag("cClassTribReg", args[cClassTribReg], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgTribRegular, "<gTribRegular>");
                    AddTag("pAliqEfetRegIBSUF", args[pAliqEfetRegIBSUF], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgTribRegular, "<gTribRegular>");
                    AddTag("vTribRegIBSUF", args[vTribRegIBSUF], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgTribRegular, "<gTribRegular>");
                    AddTag("pAliqEfetRegIBSMun", args[pAliqEfetRegIBSMun], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgTribRegular, "<gTribRegular>");
                    AddTag("vTribRegIBSMun", args[vTribRegIBSMun], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgTribRegular, "<gTribRegular>");
                    AddTag("pAliqEfetRegCBS", args[pAliqEfetRegCBS], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgTribRegular, "<gTribRegular>");
                    AddTag("vTribRegCBS", args[vTribRegCBS], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgTribRegular, "<gTribRegular>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // The IndexOutOfRangeException catch must stay ahead of the general one.
                    // Otherwise a short line would get the generic description.
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgTribRegular, "<gTribRegular>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgTribRegular, "<gTribRegular>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    // This closes gTribRegular after success or either catch, keeping the
                    // surrounding XML well formed.
                    sb.Append("</gTribRegular>");
                }
            }
        }
    }
}
