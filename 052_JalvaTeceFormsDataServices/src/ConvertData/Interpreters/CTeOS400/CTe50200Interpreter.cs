/*
 * Validates a 50200 record, reported under <obsDadosAdic>, under a 50000 parent. The line before
 * may be 50000, a 501xx line, 50150, 50160 or another 50200. The line after may be another 50200,
 * a later listed 50xxx child, 10000, 61000 or nothing. The first failing check returns a
 * TransformError; null means valid.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    class CTe50200Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var line = "50200";
            var node = "<obsDadosAdic>";
            var previousExpected = "50000";
            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(previousExpected)))
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgMissingFather, previousExpected));
            }

            var listPreviousValid = "50000;50100;50110;50150;50160;50200";
            if (listPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "",
                    InterpreterHelper.msgFailedLinePrevious + previousExpected);
            }

            var listNextValid = "10000;50200;50240;50250;50260;50270;50271;50280;50290;61000";
            // 50200 sits in both of its own lists, so several 50200 lines may stand in a row; an
            // empty Next passes at index 0.
            if (listNextValid.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "",
                    InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
