/*
 * Checks that a record coded 3492, tagged <gMonoDif>, follows any of 3488 to 3491 and is followed
 * by 3000 or a listed code from 3495 to 4000, so no code from 3488 to 3492 may come after it. A
 * TransformError is returned for the first failed check, and null otherwise.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
    class NFe3492Interpreter : AbstractInterpreter {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {
            var line = "3492";
            var fieldTag = "<gMonoDif>";

            var previous = "3488;3489;3490;3491";
            if (previous.IndexOf(ctx.Previous) < 0) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previous));
            }

            var next = "3000;3495;3496;3499;3500;3600;3700;3710;3750;3800;3990;4000";
            // The error places the record at ctx.ActualLine + 1 and prefixes msgFailedLineNext to
            // what GetFirstFourFields returns for the next list.
            if (next.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next)) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(next));
            }

            return null;
        }
    }
}
