/*
 * Writes a complete gTribCompraGov XML element from the first line of Data, with six children
 * taken from fields 1 to 6 of that line. The line is split on Separator, each field is passed to
 * AddTag in a fixed order, and the element is closed in a finally block. Missing fields and other
 * errors are recorded through Engine.CreateError with the line number and record context, and the
 * closing tag is written either way.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Text;
using static JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeImpGIBSCBSgTribCompraGovCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeImpGIBSCBSgTribCompraGovCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {
            using (var lineReader = new System.IO.StringReader(Data))
            {
                // Only the first line of Data is used; the rest of the string is not read.
                var headerLine = lineReader.ReadLine();
                var lineFields = headerLine.Split(Separator);
                // AppendLine is used for both the opening and the closing tag, so each is followed
                // by a line break in the output, unlike the Append calls in the sibling commands.
                sb.AppendLine("<gTribCompraGov>");
                try
                {
                    // The children are written in this order, so the XML keeps the order of these
                    // calls and not the order of the input fields. If the line has fewer than
                    // seven fields, the tags before the missing index are already in sb when the
                    // exception stops the sequence.
                    AddTag("pAliqIBSUF", lineFields[pAliqIBSUF], sb, ConhecimentoImpGIBSCBSgTribCompraGov, "<gTribCompraGov>");
                    AddTag("vTribIBSUF", lineFields[vTribIBSUF], sb, ConhecimentoImpGIBSCBSgTribCompraGov, "<gTribCompraGov>");
                    AddTag("pAliqIBSMun", lineFields[pAliqIBSMun], sb, ConhecimentoImpGIBSCBSgTribCompraGov, "<gTribCompraGov>");
                    AddTag("vTribIBSMun", lineFields[vTribIBSMun], sb, ConhecimentoImpGIBSCBSgTribCompraGov, "<gTribCompraGov>");
                    AddTag("pAliqCBS", lineFields[pAliqCBS], sb, ConhecimentoImpGIBSCBSgTribCompraGov, "<gTribCompraGov>");
                    AddTag("vTribCBS", lineFields[vTribCBS], sb, ConhecimentoImpGIBSCBSgTribCompraGov, "<gTribCompraGov>");
                }
                catch (System.IndexOutOfRangeException e)
                {
                    // A line that is too short for one of the fixed indexes lands here and is
                    // recorded as "Falta Campos", with the exception message as detail.
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgTribCompraGov, "<gTribCompraGov>", "", $"Falta Campos", e.Message));
                }
                catch (System.Exception e)
                {
                    // Any other exception raised by AddTag or the indexing is recorded as an
                    // unidentified problem instead of being rethrown.
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgTribCompraGov, "<gTribCompraGov>", "", $"Problema não identificado", e.Message));
                }
                finally
                {
                    // Running in finally keeps the element balanced even when a field is missing,
                    // so the output stays well formed after a partial write.
                    sb.AppendLine("</gTribCompraGov>");
                }
            }
        }

        /// <summary>
        /// Fixed field positions in the split line; index 0 is not used by this command.
        /// </summary>
        private static readonly int pAliqIBSUF = 1;
        private static readonly int vTribIBSUF = 2;
        private static readonly int pAliqIBSMun = 3;
        private static readonly int vTribIBSMun = 4;
        private static readonly int pAliqCBS = 5;
        private static readonly int vTribCBS = 6;
    }
}
