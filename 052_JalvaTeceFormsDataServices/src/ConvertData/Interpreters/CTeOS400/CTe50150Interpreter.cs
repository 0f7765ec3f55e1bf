/*
 * Validates a 50150 record, reported under <B2BDirectory>, under a 50000 parent. Up to ten may
 * occur by the context's count. Each may follow 50000, 50100, 50110 or another 50150, and may be
 * followed by another 50150, a later 50xxx child, 10000, 61000 or nothing. Checks run parent,
 * count, previous, next; the first failure is returned and null means valid.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    class CTe50150Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var line = "50150";
            var node = "<B2BDirectory>";
            var previousExpected = "50000";
          
            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(previousExpected)))
            {
               return new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgMissingFather, previousExpected));
            }

            // The test is strictly greater than 10, so a count of 10 passes and an eleventh 50150
            // fails with the repeat message.
            if (ctx.CountLine(line) > 10)
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "",
                    string.Format(InterpreterHelper.msgRepetLineCte, line));
            }

            var listPreviousValid = "50000;50100;50110;50150";
            if (listPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLinePrevious + previousExpected);
            }

            var listNextValid = "10000;50150;50160;50200;50240;50270;50271;50280;50290;61000";
            if (listNextValid.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "",
                    InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
