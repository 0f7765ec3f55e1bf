/*
 * Checks that a record coded 3493, tagged <gTransfCred>, passes the ctx.CountLine repetition test,
 * comes straight after 3466, and is followed by 3000 or a listed code from 3495 to 4000. The
 * repetition test runs first, then the previous and next codes; the first failure returns a
 * TransformError, otherwise null.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
    class NFe3493Interpreter : AbstractInterpreter {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {
            var line = "3493";
            var fieldTag = "<gTransfCred>";
            // A count of exactly one passes; two or more returns msgRepetLineNfe formatted with
            // 3493, before either neighbour is looked at.
            if (ctx.CountLine(line) > 1) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", String.Format(InterpreterHelper.msgRepetLineNfe, line));
            }

            var previous = "3466";
            // Like 3488 and 3494, this record may only follow 3466, so it cannot directly follow a
            // record of the 3480 or 3488 groups.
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
