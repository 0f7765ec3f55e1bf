/*
 * Validates a 50260 record, reported under <ContingencyPrinterKey>, under a 50000 parent. The line
 * before may be 50000 or any of the listed 50xxx children up to 50250, and the line after must
 * come from a shorter list of later codes, or be absent. The first failing check returns a
 * TransformError; null means valid.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    class CTe50260Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var line = "50260";
            var node = "<ContingencyPrinterKey>";
            var previousExpected = "50000";
            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(previousExpected)))
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgRepetLineNfe, line));
            }

            var listPreviousValid = "50000;50100;50110;50150;50160;50200;50210;50240;50250";
            // 50260 is not in the list, so two 50260 lines in a row fail this check.
            if (listPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, "10260", "<ContingencyPrinterKey>", "",
                    InterpreterHelper.msgFailedLinePrevious + previousExpected);
            }

            var listNextValid = "10000;50270;50271;50280;50290;610000";
            if (listNextValid.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, "10260", "<ContingencyPrinterKey>", "",
                    InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
