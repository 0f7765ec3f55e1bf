/*
 * Validates a 23100 record, reported under <fat>, which must open its 23000 group: the parent node
 * and the previous line must both be 23000. The next line must be 23200 or 24000, so 23100 can't
 * repeat and may be followed by 23200 lines. The first failing check returns a TransformError;
 * null means valid.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    class CTe23100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {

            var line = "23100";
            var node = "<fat>";
            var previousExpected = "23000";
            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(previousExpected)))
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgMissingFather, previousExpected));
            }

            var listPreviousValid = "23000";
            var lastLine = "23000";
            if (listPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "",
                    InterpreterHelper.msgFailedLinePrevious + lastLine);
            }

            var listNextValid = "23200;24000";
            lastLine = "24000";
            // IsNullOrEmpty rejects an empty Next, which IndexOf would match at 0, so 23100 can't
            // be the last line of the file.
            if (listNextValid.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "",
                    InterpreterHelper.msgFailedLineNext + lastLine);
            }

            return null;
        }
    }
}
