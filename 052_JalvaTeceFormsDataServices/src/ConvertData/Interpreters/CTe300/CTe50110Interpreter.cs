/*
 * Checks placement of a 50110 <B2BFileType> record, which must come directly after a 50100 line
 * and be followed by one of the listed codes. It returns a TransformError on the first failure and
 * null otherwise.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    /// <summary>
    /// Informacoes B2B files
    /// </summary>
    internal class CTe50110Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Informacoes B2B files
        /// </summary>
        /// <param name="engine"></param>
        /// <param name="ctx"></param>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string lineId = "50110";
            const string tag = "<B2BFileType>";

            // No parent-node check is made for this record, so its position rests only on this
            // previous-line rule.
            const string LinesValidPrevious = "50100";

            if (LinesValidPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    InterpreterHelper.msgFailedLinePrevious + LinesValidPrevious);
            }
            // Accepts 50100, so another B2B record may follow. 50250 and 50260 are not in this
            // list.
            const string LinesValidNext = "10000;50100;50150;50160;50200;50210;50240;50270;50271;50280;50290;61000";

            if (LinesValidNext.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;
        }
    }
}
