/*
 * Validates a 50160 record, reported under <B2BPDFDirectory>, under a 50000 parent. At most ten
 * may occur by the context's count. Each may follow 50000, the 501xx lines, 50150 or another
 * 50160, and may be followed by another 50160, a later listed child, 10000, 61000 or nothing. The
 * first failing check is returned; null means valid.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    class CTe50160Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var line = "50160";
            var node = "<B2BPDFDirectory>";
            var previousExpected = "50000";
            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(previousExpected)))
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgMissingFather, previousExpected));
            }

            // Counts from 1 to 10 pass; an eleventh 50160 fails here with the repeat message
            // before its neighbours are checked.
            if (ctx.CountLine(line) > 10)
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "",
                    string.Format(InterpreterHelper.msgRepetLineCte, line));
            }

            var listPreviousValid = "50000;50100;50110;50150;50160";
            if (listPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "",
                    InterpreterHelper.msgFailedLinePrevious + previousExpected);
            }

            var listNextValid = "10000;50160;50200;50240;50270;50271;50280;50290;61000";
            // 50150 is not listed, so the 50150 lines must all come before the 50160 ones.
            if (listNextValid.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "",
                    InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
