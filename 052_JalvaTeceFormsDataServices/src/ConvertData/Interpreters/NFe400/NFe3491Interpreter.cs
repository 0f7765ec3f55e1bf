/*
 * Checks that a record coded 3491, tagged <gMonoRet>, follows 3488, 3489 or 3490 and is followed
 * by 3000, 3492 or a listed code from 3495 to 4000. Any neighbour outside these lists returns a
 * TransformError; otherwise the method returns null.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
    class NFe3491Interpreter : AbstractInterpreter {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {
            var line = "3491";
            var fieldTag = "<gMonoRet>";

            var previous = "3488;3489;3490";
            // With previous "3488;3489;3490", a ctx.Previous of "3489" is found at index 5 and
            // passes, so 3490 can be skipped.
            if (previous.IndexOf(ctx.Previous) < 0) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previous));
            }

            var next = "3000;3492;3495;3496;3499;3500;3600;3700;3710;3750;3800;3990;4000";
            if (next.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next)) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(next));
            }

            return null;
        }
    }
}
