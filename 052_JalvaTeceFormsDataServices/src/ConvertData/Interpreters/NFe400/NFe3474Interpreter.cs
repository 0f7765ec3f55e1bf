/*
 * Checks that a record coded 3474, tagged <gIBSMun>, follows any of 3468, 3469, 3470 or 3471 and
 * is followed by 3475, 3476, 3477 or 3478. It returns a TransformError at the first failure,
 * otherwise null.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
    class NFe3474Interpreter : AbstractInterpreter {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {
            var line = "3474";
            var fieldTag = "<gIBSMun>";

            var previous = "3471;3470;3469;3468";
            // The order of codes inside previous does not matter, since IndexOf only asks whether
            // ctx.Previous occurs anywhere in the string.
            if (previous.IndexOf(ctx.Previous) < 0) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previous));
            }

            var next = "3475;3476;3477;3478";
            if (next.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next)) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(next));
            }

            return null;
        }
    }
}
