/*
 * Checks that a record coded 3489, tagged <gMonoPadrao>, comes straight after 3488 and is followed
 * by 3000, 3490 to 3492, or a listed code from 3495 to 4000. The first failed check yields a
 * TransformError; null means the record is placed correctly.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
    class NFe3489Interpreter : AbstractInterpreter {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {
            var line = "3489";
            var fieldTag = "<gMonoPadrao>";

            var previous = "3488";
            if (previous.IndexOf(ctx.Previous) < 0) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previous));
            }

            var next = "3000;3490;3491;3492;3495;3496;3499;3500;3600;3700;3710;3750;3800;3990;4000";
            // Example: ctx.Next "3491" is found in the list and passes, whereas "3489" is absent,
            // so two 3489 records in a row fail here.
            if (next.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next)) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(next));
            }

            return null;
        }
    }
}
