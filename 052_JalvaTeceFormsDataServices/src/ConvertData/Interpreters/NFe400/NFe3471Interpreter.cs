/*
 * Checks that a record coded 3471, tagged <gRed>, comes after any of 3468, 3469 or 3470 and is
 * followed only by 3474. A TransformError is returned for the first failed check, and null when
 * both neighbours fit.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
    class NFe3471Interpreter : AbstractInterpreter {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {
            var line = "3471";
            var fieldTag = "<gRed>";

            var previous = "3468;3469;3470";
            if (previous.IndexOf(ctx.Previous) < 0) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previous));
            }

            var next = "3474";
            // With a single allowed code, ctx.Next "3474" gives IndexOf 0 and passes, "3475" gives
            // -1 and fails, and an empty value gives 0 and is caught by IsNullOrEmpty.
            if (next.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next)) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(next));
            }

            return null;
        }
    }
}
