/*
 * Checks a 50150 record line (tag <B2BDirectory>) under a 50000 parent. Up to ten 50150 lines are
 * allowed. Since 50150 is both an accepted previous and next line, they may run in a row. It may
 * follow a 50000, 50100 or 50110. It may be followed by later listed 50xxx codes, other listed
 * codes, or the end of the file.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    class CTe50150Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string registro = "50150";
            string tag = "<B2BDirectory>";
            string fatherLine = "50000";

            if (ctx.NodeCheck.Parent == null ||
                ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLine))
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag,
                    "", String.Format(InterpreterHelper.msgMissingFather, fatherLine));
            }

            // The limit is inclusive: a CountLine result of 10 passes, while 11 fails with
            // msgRepetLineCte.
            if (ctx.CountLine(registro) > 10)
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag,
                    "", String.Format(InterpreterHelper.msgRepetLineCte, registro));
            }

            string linesPrevious = "50000;50100;50110;50150";
            // The message names only 50000, though 50100, 50110 and 50150 are also accepted.
            string previous = "50000";
            if (linesPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLinePrevious + previous);
            }

            linesPrevious = "10000;50150;50160;50200;50240;50270;50271;50280;50290;61000";
            if (linesPrevious.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
