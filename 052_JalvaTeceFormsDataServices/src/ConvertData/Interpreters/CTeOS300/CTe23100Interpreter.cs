/*
 * Checks a 23100 record line (tag <fat>) under a 23000 parent, placed directly after it. The next
 * line is required and must be 23200 or 24000. An empty Next is rejected explicitly because it
 * would otherwise match at index 0.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    class CTe23100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string registro = "23100";
            string tag = "<fat>";
            string fatherLine = "23000";

            if (ctx.NodeCheck.Parent == null ||
                ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLine))
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag,
                    "", String.Format(InterpreterHelper.msgMissingFather, fatherLine));
            }

            string linesPrevious = "23000";
            string previousLine = "23000";
            // 23100 must immediately follow the 23000, so it always comes before any 23200 in the
            // group.
            if (linesPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLinePrevious + previousLine);
            }

            linesPrevious = "23200;24000";

            // The message names only 24000, though 23200 is also accepted as the next line.
            string nextLine = "24000";
            if (linesPrevious.IndexOf(ctx.Next) < 0 ||
                String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLineNext + nextLine);
            }

            return null;
        }
    }
}
