/*
 * Checks that a record coded 3482, tagged <gDevTrib>, follows 3481 or 3480 and is followed by
 * 3000, 3483, 3484, 3486, 3487 or one of the listed codes from 3495 to 4000. A TransformError is
 * returned for the first failure; null means the record fits.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
    class NFe3482Interpreter : AbstractInterpreter {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {
            var line = "3482";
            var fieldTag = "<gDevTrib>";

            var previous = "3481;3480";
            if (previous.IndexOf(ctx.Previous) < 0) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previous));
            }

            var next = "3000;3483;3484;3486;3487;3499;3495;3496;3500;3520;3600;3700;3710;3750;3800;3990;4000";
            // For example, after 3482 a jump straight to 3500 is accepted, while 3481 is not in
            // the list and is rejected as an out-of-order next record.
            if (next.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next)) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(next));
            }

            return null;
        }
    }
}
