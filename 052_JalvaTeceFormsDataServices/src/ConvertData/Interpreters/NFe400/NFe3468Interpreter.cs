/*
 * Checks that a record coded 3468, tagged <gIBSUF>, follows a 3467 record and is followed by 3469,
 * 3470, 3471 or 3474, reading both neighbour codes from ctx. It returns a TransformError on the
 * first failed check and null when the record is in place.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
    class NFe3468Interpreter : AbstractInterpreter {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {
            var line = "3468";
            var fieldTag = "<gIBSUF>";

            var previous = "3467";
            if (previous.IndexOf(ctx.Previous) < 0) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previous));
            }

            var next = "3469;3470;3471;3474";
            // IndexOf returns 0 for an empty ctx.Next, so only the IsNullOrEmpty test rejects a
            // record with nothing after it.
            if (next.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next)) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(next));
            }

            return null;
        }
    }
}
