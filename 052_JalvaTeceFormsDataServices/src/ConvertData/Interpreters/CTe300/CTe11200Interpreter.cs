/*
 * Checks the placement of a layout 11200 line (node <ide>): no repetition, a predecessor of 11110
 * or 11121, and a successor of 11300 or 12000. Each rule returns its own TransformError on
 * failure, and the method returns null only when all three pass.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe11200Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineLayout = "11200";
            string node = "<ide>";

            if (ctx.CountLine(lineLayout) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", string.Format(InterpreterHelper.msgRepetLineCte, lineLayout));
            }

            // The trailing semicolon does not change which five-digit codes are found, since
            // IndexOf looks for the code inside the string.
            string previousLine = "11110;11121;";
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLinePrevious + previousLine);
            }

            // previousLine is reused as the list of allowed next codes; nextLine only supplies the
            // code named in the message, which lists 12000 alone.
            previousLine = "11300;12000";
            string nextLine = "12000";
            if (previousLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLineNext + nextLine);
            }

            return null;
        }
    }
}
