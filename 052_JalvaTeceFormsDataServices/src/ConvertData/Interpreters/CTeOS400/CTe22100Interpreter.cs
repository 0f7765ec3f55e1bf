/*
 * Validates a 22100 record, reported under <refCteAnu>: its parent node must be 22000, and the
 * line directly before it must be 22000 itself. None of the other 22000 child codes is in its next
 * list, so 22100 must be the only child line of its group. The first failing check is returned;
 * null means valid.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    class CTe22100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var line = "22100";
            var node = "<refCteAnu>";
            var previousExpected = "22000";
            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(previousExpected)))
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgMissingFather, previousExpected));
            }

            var lastLine = "22000";
            var listPreviousValid = lastLine;
            if (listPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "",
                    InterpreterHelper.msgFailedLinePrevious + lastLine);
            }

            // An empty Next matches at index 0 and passes, so 22100 may be the last line of the
            // file.
            if ("10000;23000;25500;26000;50000;61000".IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "",
                    InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
