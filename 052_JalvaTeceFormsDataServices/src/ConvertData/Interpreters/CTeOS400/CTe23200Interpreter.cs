/*
 * Validates a 23200 record, reported under <dup>, under a 23000 parent. It may follow 23000, 23100
 * or another 23200, and must be followed by 23200 or 24000, so a run of 23200 lines can follow the
 * group's header. The first failing check returns a TransformError; null means valid.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    class CTe23200Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var line = "23200";
            var node = "<dup>";
            var previousExpected = "23000";
            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(previousExpected)))
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgMissingFather, previousExpected));
            }

            var listPreviousValid = "23000;23100;23200";
            var lastLine = "23000";
            if (listPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "",
                    InterpreterHelper.msgFailedLinePrevious + lastLine);
            }

            var listNextValid = "23200;24000";
            lastLine = "24000";
            // An empty Next is rejected here, so a run of 23200 lines must be closed by a 24000
            // line rather than by the end of the file.
            if (listNextValid.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "",
                    InterpreterHelper.msgFailedLineNext + lastLine);
            }

            return null;
        }
    }
}
