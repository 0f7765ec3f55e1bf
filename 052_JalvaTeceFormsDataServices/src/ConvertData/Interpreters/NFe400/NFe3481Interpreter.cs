/*
 * Checks that a record coded 3481, tagged <gDif>, comes straight after 3480 and is followed by
 * 3000, 3482 to 3484, 3486, 3487, or one of the listed codes from 3495 to 4000. It returns a
 * TransformError on the first failed check, and null otherwise.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
    class NFe3481Interpreter : AbstractInterpreter {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {
            var line = "3481";
            var fieldTag = "<gDif>";

            var previous = "3480";
            // A 3481 record may only appear directly after 3480, so this check alone keeps it
            // inside the 3480 group.
            if (previous.IndexOf(ctx.Previous) < 0) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previous));
            }

            var next = "3000;3482;3483;3484;3486;3487;3495;3496;3499;3500;3520;3600;3700;3710;3750;3800;3990;4000";
            if (next.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next)) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(next));
            }

            return null;
        }
    }
}
