using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
    /// <summary>
    /// Checks that a record coded 3477, tagged &lt;gRed&gt;, comes after 3476, 3475 or 3474 and is
    /// followed only by 3478. It returns a TransformError for the first failed check and null when
    /// both neighbours are allowed.
    /// </summary>
    class NFe3477Interpreter : AbstractInterpreter {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {
            var line = "3477";
            var fieldTag = "<gRed>";

            var previous = "3476;3475;3474";
            if (previous.IndexOf(ctx.Previous) < 0) {
                // The error row is ctx.ActualLine + 1, with this record's code and tag and an
                // empty string as the fourth argument.
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previous));
            }

            var next = "3478";
            if (next.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next)) {
                return new TransformError(ctx.ActualLine + 1, line, fieldTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(next));
            }

            return null;
        }
    }
}
