/*
 * Validates a 50000 record, reported under <dadosAdic>, that heads the 501xx and 502xx lines under
 * the 11000 parent. It must be unique by the context's line count, must follow one of the
 * seventeen listed codes, and must be followed by one of its own child codes. The checks run
 * parent, count, previous, next; the first failure is returned and null means valid. The 50100 and
 * 50150 to 50270 interpreters in turn demand 50000 as their parent.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    class CTe50000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var line = "50000";
            var node = "<dadosAdic>";
            var previousExpected = "11000";
            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(previousExpected)))
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgMissingFather, previousExpected));
            }

            // A count above 1 means a second 50000. This check comes before the neighbour tests,
            // so a duplicate is reported as a repeat even if its neighbours are wrong too.
            if (ctx.CountLine(line) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "",
                    string.Format(InterpreterHelper.msgRepetLineCte, line));
            }

            var listPreviousValid = "15100;15110;15200;15300;16000;16200;16400;17000;22100;22200;22230;22260;23100;23200;24000;25500;26000";
            var lastLine = "15100;23100;23200;24000";
            if (listPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "",
                    InterpreterHelper.msgFailedLinePrevious + lastLine);
            }

            var listNextValid = "50100;50150;50160;50200;50240;50250;50260;50270;50271;50280;50290";
            // At least one child line must follow, so 50000 at end of file (an empty Next, which
            // IndexOf would match at 0) is rejected too.
            if (string.IsNullOrEmpty(ctx.Next) || listNextValid.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "",
                    InterpreterHelper.msgFailedLineNext + listNextValid);
            }

            return null;
        }
    }
}
