/*
 * Checks a 23200 record line (tag <dup>) inside a 23000 group. It may follow the 23000, a 23100 or
 * another 23200, so several 23200 lines can run in a row. The group must then continue with 23200
 * or end with 24000, and the end of the file is rejected.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    class CTe23200Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string registro = "23200";
            string tag = "<dup>";
            string fatherLine = "23000";

            if (ctx.NodeCheck.Parent == null ||
                ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLine))
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag,
                    "", String.Format(InterpreterHelper.msgMissingFather, fatherLine));
            }

            string linesPrevious = "23000;23100;23200";

            // The message names only 23000, though a previous 23100 or 23200 is also accepted.
            string previousLine = "23000";
            if (linesPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLinePrevious + previousLine);
            }

            // Only 23200 or 24000 may come next, so a 24000 is required after the last 23200.
            linesPrevious = "23200;24000";

            // As in the previous check, the message names only 24000, while 23200 is also
            // accepted.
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
