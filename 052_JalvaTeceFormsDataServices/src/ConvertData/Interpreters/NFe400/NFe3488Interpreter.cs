/*
 * Checks that a record coded 3488, tagged <gIBSCBSMono>, comes straight after 3466 and is followed
 * by 3000, one of 3489 to 3492, or a listed code from 3495 to 4000, including 3550, 3555, 3560 and
 * 3565. It returns a TransformError for the first failure, and null otherwise.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
    class NFe3488Interpreter : AbstractInterpreter {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {
            var line = "3488";
            var fieldTag = "<gIBSCBSMono>";

            var previous = "3466";
            // Unlike 3480, whose predecessor must be 3478, a 3488 record must follow 3466
            // directly.
            if (previous.IndexOf(ctx.Previous) < 0) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previous));
            }

            var next = "3000;3489;3490;3491;3492;3495;3496;3499;3500;3550;3520;3555;3560;3565;3600;3700;3710;3750;3800;3990;4000";
            if (next.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next)) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(next));
            }

            return null;
        }
    }
}
