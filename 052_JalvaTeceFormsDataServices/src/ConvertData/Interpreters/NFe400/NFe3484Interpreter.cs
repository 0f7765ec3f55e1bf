/*
 * Checks that a record coded 3484, tagged <gALCZFMCBS>, follows one of 3480 to 3483 and is
 * followed by 3000, 3486, 3487, 3488 or a listed code from 3495 to 4000. Any mismatch returns a
 * TransformError; null means both neighbours fit.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
    class NFe3484Interpreter : AbstractInterpreter {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {
            var line = "3484";
            var fieldTag = "<gALCZFMCBS>";

            var previous = "3483;3482;3481;3480";
            if (previous.IndexOf(ctx.Previous) < 0) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previous));
            }

            var next = "3000;3486;3488;3487;3495;3496;3499;3500;3520;3600;3700;3710;3750;3800;3990;4000";
            // The order of codes within next, such as 3488 before 3487, has no effect, because
            // IndexOf only looks for ctx.Next anywhere in the string.
            if (next.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next)) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(next));
            }

            return null;
        }
    }
}
