/*
 * Checks the neighbours of a record coded 3469, tagged <gDif>: the record before it must be 3468
 * and the one after it 3470, 3471 or 3474. Any mismatch returns a TransformError naming the record
 * and tag; null means both neighbours fit.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
    class NFe3469Interpreter : AbstractInterpreter {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {
            var line = "3469";
            var fieldTag = "<gDif>";

            var previous = "3468";
            // The allowed codes are matched with string IndexOf, so ctx.Previous passes whenever
            // its text appears inside "3468".
            if (previous.IndexOf(ctx.Previous) < 0) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previous));
            }

            var next = "3470;3471;3474";
            if (next.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next)) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(next));
            }

            return null;
        }
    }
}
