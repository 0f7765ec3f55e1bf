/*
 * Checks that a record coded 3480, tagged <gCBS>, comes straight after 3478 and is followed by one
 * of a long list of codes: 3000, the records 3481 to 3487, 3495, 3496, 3499, or later codes from
 * 3500 to 4000. It returns a TransformError on the first failure, otherwise null.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
    class NFe3480Interpreter : AbstractInterpreter {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {
            var line = "3480";
            var fieldTag = "<gCBS>";

            var previous = "3478";
            if (previous.IndexOf(ctx.Previous) < 0) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previous));
            }

            var next = "3000;3481;3482;3484;3483;3484;3486;3487;3495;3496;3499;3500;3520;3600;3700;3710;3750;3800;3990;4000";
            // The list is searched as one string, not split on semicolons, so ctx.Next "3520"
            // passes because that text appears in it.
            if (next.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next)) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(next));
            }

            return null;
        }
    }
}
