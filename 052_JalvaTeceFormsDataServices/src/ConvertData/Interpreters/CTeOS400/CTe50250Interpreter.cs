/*
 * Validates a 50250 record, reported under <PrinterKey>, under a 50000 parent. The line before may
 * be 50000 or any listed child up to 50240. The line after may be 50260, 50270, 50271, 50280,
 * 50290, 10000, 61000 or nothing. The first failing check returns a TransformError; null means
 * valid.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    class CTe50250Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var line = "50250";
            var node = "<PrinterKey>";
            var previousExpected = "50000";
            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(previousExpected)))
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgRepetLineNfe, line));
            }

            var listPreviousValid = "50000;50100;50110;50150;50160;50200;50240";
            // 50250 is not in this list, so two 50250 lines in a row fail here.
            if (listPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, "50250", "<PrinterKey>", "",
                    InterpreterHelper.msgFailedLinePrevious + previousExpected);
            }

            var listNextValid = "10000;50260;50270;50271;50280;50290;61000";
            // An empty Next matches at index 0, so 50250 may end the file.
            if (listNextValid.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, "50250", "<PrinterKey>", "",
                    InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
