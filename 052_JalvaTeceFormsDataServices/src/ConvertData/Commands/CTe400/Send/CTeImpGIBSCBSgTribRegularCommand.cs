/*
 * Builds a gTribRegular XML element from the first line of Data, writing eight required children
 * from fields 1 to 8 in a fixed order through AddTag. The opening tag is written before the try
 * block and the closing tag in finally, so the element is always closed, even if reading the
 * fields stops part way. Missing fields and other exceptions become TransformError entries on
 * Engine, tagged with NumberLine and the gTribRegular record context, and are not rethrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Text;
using static JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeImpGIBSCBSgTribRegularCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeImpGIBSCBSgTribRegularCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {
            using (var lineReader = new System.IO.StringReader(Data))
            {
                var headerLine = lineReader.ReadLine();
                var lineFields = headerLine.Split(Separator);
                // The opening tag is written with Append, with no line break, while the closing
                // tag uses AppendLine.
                sb.Append("<gTribRegular>");
                try
                {
                    // All eight fields go through AddTag, so each one is passed on as required
                    // rather than optional. Their order here sets the order of the children in the
                    // XML.
                    AddTag("CSTReg", lineFields[CSTReg], sb, ConhecimentoImpGIBSCBSgTribRegular, "<gTribRegular>");
                    AddTag("cClassTribReg", lineFields[cClassTribReg], sb, ConhecimentoImpGIBSCBSgTribRegular, "<gTribRegular>");
                    AddTag("pAliqEfetRegIBSUF", lineFields[pAliqEfetRegIBSUF], sb, ConhecimentoImpGIBSCBSgTribRegular, "<gTribRegular>");
                    AddTag("vTribRegIBSUF", lineFields[vTribRegIBSUF], sb, ConhecimentoImpGIBSCBSgTribRegular, "<gTribRegular>");
                    AddTag("pAliqEfetRegIBSMun", lineFields[pAliqEfetRegIBSMun], sb, ConhecimentoImpGIBSCBSgTribRegular, "<gTribRegular>");
                    AddTag("vTribRegIBSMun", lineFields[vTribRegIBSMun], sb, ConhecimentoImpGIBSCBSgTribRegular, "<gTribRegular>");
                    AddTag("pAliqEfetRegCBS", lineFields[pAliqEfetRegCBS], sb, ConhecimentoImpGIBSCBSgTribRegular, "<gTribRegular>");
                    AddTag("vTribRegCBS", lineFields[vTribRegCBS], sb, ConhecimentoImpGIBSCBSgTribRegular, "<gTribRegular>");
                }
                catch (System.IndexOutOfRangeException e)
                {
                    // For example, a line split into five fields stops at pAliqEfetRegIBSMun
                    // (index 5). The four earlier tags stay in sb, and the error is logged as
                    // "Falta Campos".
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgTribRegular, "<gTribRegular>", "", $"Falta Campos", e.Message));
                }
                catch (System.Exception e)
                {

                    // This catches anything that is not an index error, such as an exception
                    // thrown inside AddTag, and records it with a generic message.
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgTribRegular, "<gTribRegular>", "", $"Problema não identificado", e.Message));
                }
                finally
                {
                    // The closing tag is written after either catch has recorded its error, so sb
                    // always holds a matching pair of gTribRegular tags.
                    sb.AppendLine("</gTribRegular>");
                }
            }
        }

        /// <summary>
        /// Column indexes into the split line, starting at 1; index 0 is never read here.
        /// </summary>
        private static readonly int CSTReg = 1;
        private static readonly int cClassTribReg = 2;
        private static readonly int pAliqEfetRegIBSUF = 3;
        private static readonly int vTribRegIBSUF = 4;
        private static readonly int pAliqEfetRegIBSMun = 5;
        private static readonly int vTribRegIBSMun = 6;
        private static readonly int pAliqEfetRegCBS = 7;
        private static readonly int vTribRegCBS = 8;
    }
}
