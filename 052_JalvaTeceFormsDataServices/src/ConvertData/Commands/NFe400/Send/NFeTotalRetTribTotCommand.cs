/*
 * Builds the complete retTrib element from up to seven fields (indices 1 to 7) of one separated
 * text line. Each field goes through the AddOptionalTag overload that takes the whole array and an
 * index. None of the fields is read directly in this code, so a short line does not cause an
 * out-of-range read at these call sites. The closing tag is written in a finally block, so the
 * element is closed even when an error is logged.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    /// <summary>
    /// NFe400_W24_DadosTotalRetTribCommand
    /// </summary>
    public class NFeTotalRetTribTotCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field positions. Index 0 is not read.
        /// </summary>
        private static readonly int vRetPIS = 1;
        private static readonly int vRetCOFINS = 2;
        private static readonly int vRetCSLL = 3;
        private static readonly int vBCIRRF = 4;
        private static readonly int vIRRF = 5;
        private static readonly int vBCRetPrev = 6;
        private static readonly int vRetPrev = 7;
        public NFeTotalRetTribTotCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            // The opening tag is written before the try block, and the matching closing tag is
            // written in finally.
            sb.Append(@"<retTrib>");
            string[] tags = Data.Split(Separator);
            try
            {
                // The field is read inside the overload from the array and the index, not at this
                // call site. How a blank or missing value is treated depends on that overload.
                AddOptionalTag("vRetPIS", tags, vRetPIS, sb);
                AddOptionalTag("vRetCOFINS", tags, vRetCOFINS, sb);
                AddOptionalTag("vRetCSLL", tags, vRetCSLL, sb);
                AddOptionalTag("vBCIRRF", tags, vBCIRRF, sb);
                AddOptionalTag("vIRRF", tags, vIRRF, sb);
                AddOptionalTag("vBCRetPrev", tags, vBCRetPrev, sb);
                AddOptionalTag("vRetPrev", tags, vRetPrev, sb);

            }

            catch (System.IndexOutOfRangeException exc)
            {
                // This handler can only be reached if an out-of-range read happens inside
                // AddOptionalTag, because no array is indexed directly here. It logs under
                // NotaTotalRetTrib.
                Engine.CreateError(new TransformError(NumberLine,
                                                      NotaTotalRetTrib,
                                                      "<retTrib>",
                                                      string.Empty,
                                                      "Faltou campos necessários",
                                                      exc.Message));
            }
            catch (Exception e)
            {
                // Catches any other failure raised by AddOptionalTag and logs it with the line
                // number.
                Engine.CreateError(new TransformError(NumberLine,
                                                      NotaTotalRetTrib,
                                                      "<retTrib>",
                                                      string.Empty,
                                                      "Erro não identificado",
                                                      e.Message));
            }
            finally
            {
                // Runs after success or after an error, so the closing tag is always written.
                sb.Append(@"</retTrib>");
            }
        }
    }
}
