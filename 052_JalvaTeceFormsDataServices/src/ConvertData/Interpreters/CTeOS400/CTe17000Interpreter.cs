/*
 * Validates where a 17000 record, reported under <infFretamento>, may sit among the lines. Its
 * parent node must be record 16000, the line before it must be 16000, 16200 or 16400, and the line
 * after it must be in a fixed list. The checks run in that order, and the first failure comes back
 * as a TransformError; null means the line is accepted.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    class CTe17000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var line = "17000";
            var node = "<infFretamento>";
            var previousExpected = "16000";
            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(previousExpected)))
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgMissingFather, previousExpected));
            }

            var listPreviousValid = "16000;16200;16400";
            // Membership is a substring test, so an empty Previous, which IndexOf finds at 0, also
            // passes.
            if (listPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "",
                    InterpreterHelper.msgFailedLinePrevious + listPreviousValid);
            }

            var listNextValid = "10000;22000;23000;25500;26000;50000;61000";
            if (listNextValid.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "",
                    InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
