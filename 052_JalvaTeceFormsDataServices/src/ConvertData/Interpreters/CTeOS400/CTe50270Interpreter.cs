/*
 * Validates a 50270 record, reported under <NaoImprimirDocumento>, under a 50000 parent. The line
 * before may be 50000 or any listed child up to 50260, and the line after may be 50280, 50290,
 * 10000, 61000 or nothing. The first failing check returns a TransformError; null means valid.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    class CTe50270Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var line = "50270";
            var node = "<NaoImprimirDocumento>";
            var previousExpected = "50000";
            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(previousExpected)))
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgRepetLineNfe, line));
            }

            var listPreviousValid = "50000;50100;50110;50150;50160;50200;50210;50240;50250;50260";
            if (listPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "",
                    InterpreterHelper.msgFailedLinePrevious + previousExpected);
            }

            var listNextValid = "10000;50280;50290;61000";
            // 50271, which 50200 to 50260 allow next, is not listed, so a 50271 after 50270 fails;
            // 50270 is in neither list and can't repeat in a row.
            if (listNextValid.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "",
                    InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
