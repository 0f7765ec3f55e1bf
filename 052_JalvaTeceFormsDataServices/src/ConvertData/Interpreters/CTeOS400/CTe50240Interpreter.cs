/*
 * Validates a 50240 record under a 50000 parent. The line before must be 50000 or one of the
 * listed 501xx, 50150, 50160 or 50200 children, and the line after must be a later listed 50xxx
 * child, 10000, 61000 or nothing. The first failing check returns a TransformError; null means
 * valid.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    class CTe50240Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var line = "50240";
            var node = "<ErpControl>";
            var previousExpected = "50000";
            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(previousExpected)))
            {
                return new TransformError(ctx.ActualLine + 1, "50240", "<ErpControl>", "", string.Format(InterpreterHelper.msgRepetLineNfe, line));
            }

            var listPreviousValid = "50000;50100;50110;50150;50160;50200";
            // 50240 is in neither of its lists, so two 50240 lines in a row fail this previous
            // check.
            if (listPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, "50240", "<PrinterKey>", "",
                    InterpreterHelper.msgFailedLinePrevious + previousExpected);
            }

            var listNextValid = "10000;50250;50260;50270;50271;50280;50290;61000";
            if (listNextValid.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, "50240", "<PrinterKey>", "",
                    InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
