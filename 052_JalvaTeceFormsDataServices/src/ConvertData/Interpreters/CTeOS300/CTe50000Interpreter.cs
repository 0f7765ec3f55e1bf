/*
 * Checks the 50000 record line (tag <dadosAdic>) under the 11000 parent. It allows at most one
 * 50000. It requires the previous line to be one of eighteen listed codes. It requires one of the
 * listed 50xxx child lines right after it. The checks run in the order parent, count, previous,
 * next, and stop at the first failure, whose TransformError is returned; null means the line is
 * valid.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    class CTe50000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string registro = "50000";
            string tag = "<dadosAdic>";
            string fatherLine = "11000";

            if (ctx.NodeCheck.Parent == null ||
                ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLine))
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag,
                    "", String.Format(InterpreterHelper.msgMissingFather, fatherLine));
            }

            // The count for the 50000 code must not exceed 1. For example, a second 50000 line
            // gives 2 and fails with msgRepetLineCte.
            if (ctx.CountLine(registro) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag,
                    "", String.Format(InterpreterHelper.msgRepetLineCte, registro));
            }


            // 25500 and 26000 are accepted here, and both of them list 50000 as an allowed next
            // line.
            string linesPrevious = "15100;15110;15200;15300;16000;16200;16400;17000;22100;22200;22230;22260;23100;23200;24000;25000;25500;26000";
            // The message lists five codes out of the eighteen accepted.
            string previousLine = "15100;23100;23200;24000;25000";
            if (linesPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLinePrevious + previousLine);
            }

            // A child is required, so an empty Next (end of file), which would match at index 0,
            // is rejected too.
            linesPrevious = "50100;50150;50160;50200;50240;50250;50260;50270;50271;50280;50290";
            if (string.IsNullOrEmpty(ctx.Next) || linesPrevious.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLineNext + linesPrevious);
            }

            return null;
        }
    }
}
