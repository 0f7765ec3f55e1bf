/*
 * Checks that a record coded 3490, tagged <gMonoReten>, follows 3488 or 3489 and is followed by
 * 3000, 3491, 3497 or a listed code from 3495 to 4000. It returns a TransformError on the first
 * failed check, and null otherwise.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
    class NFe3490Interpreter : AbstractInterpreter {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {
            var line = "3490";
            var fieldTag = "<gMonoReten>";

            var previous = "3488;3489";
            if (previous.IndexOf(ctx.Previous) < 0) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previous));
            }

            var next = "3000;3491;3495;3496;3499;3497;3500;3600;3700;3710;3750;3800;3990;4000";
            // An empty ctx.Next gives IndexOf 0, so the IsNullOrEmpty test is what flags a 3490
            // record with no following record.
            if (next.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next)) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(next));
            }

            return null;
        }
    }
}
