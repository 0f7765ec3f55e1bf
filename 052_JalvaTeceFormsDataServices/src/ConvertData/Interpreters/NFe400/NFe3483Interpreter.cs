/*
 * Checks that a record coded 3483, tagged <gRed>, follows any of 3480, 3481 or 3482 and is
 * followed by 3000, 3484, 3486, 3487, 3488 or a listed code from 3495 to 4000. It returns a
 * TransformError for the first failed check, and null otherwise.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
    class NFe3483Interpreter : AbstractInterpreter {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {
            var line = "3483";
            var fieldTag = "<gRed>";

            var previous = "3482;3481;3480";
            // previous holds several codes, so a ctx.Previous of 3480 passes as readily as 3482,
            // and the records between them are optional.
            if (previous.IndexOf(ctx.Previous) < 0) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previous));
            }

            var next = "3000;3484;3486;3488;3487;3495;3496;3499;3500;3520;3600;3700;3710;3750;3800;3990;4000";
            if (next.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next)) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(next));
            }

            return null;
        }
    }
}
