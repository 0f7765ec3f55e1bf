/*
 * Validates a 50100 record, reported under the code 50100 and <B2B>, whose parent node must be
 * 50000. It may follow 50000, 50100 or 50110, and may be followed by 50100, 50110, later 50xxx
 * children, 10000, 61000 or nothing, so 50100 and 50110 lines may alternate and repeat. The first
 * failing check is returned; null means valid.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    class CTe50100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var line = "50000;50100;50110";
            var expectingLine = "50100";
            var node = "<B2B>";
            var previousExpected = "50000";
            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(previousExpected)))
            {
                return new TransformError(ctx.ActualLine + 1, expectingLine, node, "", string.Format(InterpreterHelper.msgMissingFather, previousExpected));
            }

            var listPreviousValid = "50000;50100;50110";
            if (listPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, expectingLine, node, "",
                    InterpreterHelper.msgFailedLinePrevious + listPreviousValid);
            }

            var listNextValid = "10000;50100;50110;50150;50160;50200;50240;50270;50271;50280;50290;61000";
            // An empty Next matches at index 0, so 50100 may end the file; 50250 and 50260 are not
            // listed and fail.
            if (listNextValid.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, expectingLine, node, "",
                    InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
