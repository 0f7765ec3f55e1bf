/*
 * Checks that a record coded 3475, tagged <gDif>, comes straight after 3474 and is followed by
 * 3476, 3477 or 3478. It returns a TransformError for the first neighbour that does not fit, and
 * null otherwise.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
    class NFe3475Interpreter : AbstractInterpreter {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {
            var line = "3475";
            var fieldTag = "<gDif>";

            var previous = "3474";
            // The previous record is tested before the next, so when both are wrong only the
            // previous-record error is reported.
            if (previous.IndexOf(ctx.Previous) < 0) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previous));
            }

            var next = "3476;3477;3478";
            if (next.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next)) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(next));
            }

            return null;
        }
    }
}
