/*
 * Checks that a record coded 3487, tagged <gTribCompraGov>, passes a repetition count and sits
 * between allowed neighbours: after 3480, 3481, 3482, 3483, 3484, 3486 or 3487, and before 3000 or
 * a listed code from 3495 to 4000. The count test runs first, so a repeated record reports
 * repetition before any order error.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
    class NFe3487Interpreter : AbstractInterpreter {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {
            var line = "3487";
            var fieldTag = "<gTribCompraGov>";
            // When ctx.CountLine reports more than one 3487 record, the error text is
            // msgRepetLineNfe formatted with the code.
            if (ctx.CountLine(line) > 1) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", String.Format(InterpreterHelper.msgRepetLineNfe, line));
            }

            var previous = "3487;3486;3484;3483;3482;3481;3480";
            if (previous.IndexOf(ctx.Previous) < 0) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previous));
            }

            var next = "3000;3495;3496;3499;3500;3520;3600;3700;3710;3750;3800;3990;4000";
            if (next.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next)) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(next));
            }

            return null;
        }
    }
}
