/*
 * Checks that a record coded 3495, tagged <gEstornoCred>, passes the ctx.CountLine repetition
 * test, follows an allowed code, and is followed by 3000, 3496, 3499 or a listed code from 3500 to
 * 4000. It may follow 3466, any of 3480 to 3494 except 3485, 3521, 3522, or any of 3550 to 3569.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
    class NFe3495Interpreter : AbstractInterpreter {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {
            var line = "3495";
            var fieldTag = "<gEstornoCred>";
            // The repetition test comes first, so a second 3495 record reports repetition even
            // when its neighbours would pass.
            if (ctx.CountLine(line) > 1) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", String.Format(InterpreterHelper.msgRepetLineNfe, line));
            }

            // Example: ctx.Previous "3569" is found at index 10 and passes, while "3479" appears
            // nowhere in the string and fails.
            var previous = "3521;3522;3569;3568;3567;3566;3565;3564;3563;3562;3561;3560;3559;3558;3557;3556;3555;3554;3553;3552;3551;3550;3494;3493;3492;3491;3490;3489;3488;3487;3486;3484;3483;3482;3481;3480;3466";
            if (previous.IndexOf(ctx.Previous) < 0) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previous));
            }

            var next = "3000;3496;3499;3500;3600;3700;3710;3750;3800;3990;4000";
            if (next.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next)) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(next));
            }

            return null;
        }
    }
}
