/*
 * Checks that a record coded 3476, tagged <gDevTrib>, comes after 3475 or 3474 and before 3477 or
 * 3478, so 3475 is optional. The result is a TransformError for the first failed check, or null
 * when the record is placed correctly.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
    class NFe3476Interpreter : AbstractInterpreter {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {
            var line = "3476";
            var fieldTag = "<gDevTrib>";

            var previous = "3475;3474";
            if (previous.IndexOf(ctx.Previous) < 0) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previous));
            }

            var next = "3477;3478";
            // Example: ctx.Next "3478" is found at index 5 of "3477;3478" and passes, while "3480"
            // is not found and yields the next-record error.
            if (next.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next)) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(next));
            }

            return null;
        }
    }
}
