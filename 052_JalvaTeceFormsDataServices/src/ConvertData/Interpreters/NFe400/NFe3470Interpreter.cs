/*
 * Checks that a record coded 3470, tagged <gDevTrib>, comes after 3469 or 3468 and before 3471 or
 * 3474, so 3469 may be skipped. It stops at the first failed check with a TransformError and
 * returns null otherwise.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
    class NFe3470Interpreter : AbstractInterpreter {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {
            var line = "3470";
            var fieldTag = "<gDevTrib>";

            var previous = "3469;3468";
            if (previous.IndexOf(ctx.Previous) < 0) {
                // The error is placed at ctx.ActualLine + 1, and its message is
                // msgFailedLinePrevious joined to what GetFirstFourFields returns for the allowed
                // list.
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previous));
            }

            var next = "3471;3474";
            if (next.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next)) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(next));
            }

            return null;
        }
    }
}
