/*
 * Checks that a record coded 3486, tagged <gTribRegular>, follows one of 3480 to 3484 and is
 * followed by 3000, 3487 or a listed code from 3495 to 4000. The first failed check returns a
 * TransformError, and null means the record is in place.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
    class NFe3486Interpreter : AbstractInterpreter {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {
            var line = "3486";
            var fieldTag = "<gTribRegular>";

            var previous = "3484;3483;3482;3481;3480";
            // messagePrevious lists the same previous codes in ascending order and is appended,
            // after the GetFirstFourFields output, to both error messages below.
            var messagePrevious = "3480;3481;3482;3483;3484";
            if (previous.IndexOf(ctx.Previous) < 0) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.GetFirstFourFields(previous) + messagePrevious);
            }

            var next = "3000;3487;3495;3496;3499;3500;3520;3600;3700;3710;3750;3800;3990;4000";
            if (next.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next)) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.GetFirstFourFields(next) + messagePrevious);
            }
            
            return null;
        }
    }
}
