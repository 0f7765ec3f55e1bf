/*
 * Validates a 50110 record, reported under <B2BFileType>, only by its neighbours, with no
 * parent-node test. The line before must be 50100, and the line after must be in the listed set or
 * absent. The first failing check returns a TransformError; null means valid.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    class CTe50110Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var line = "50110";
            var node = "<B2BFileType>";
            var previousExpected = "50100";
           
            var listPreviousValid = "50100";
            if (listPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "",
                    InterpreterHelper.msgFailedLinePrevious + listPreviousValid);
            }

            previousExpected = "10000;50100;50150;50160;50200;50240;50270;50271;50280;50290;61000";
            // 50110 is not in the list, so two 50110 lines in a row fail; an empty Next passes at
            // 0.
            if (previousExpected.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "",
                    InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
