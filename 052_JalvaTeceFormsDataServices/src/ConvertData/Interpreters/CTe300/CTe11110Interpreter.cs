/*
 * Checks where a layout 11110 line (node <toma3>) may sit in the CTe text input and stops at the
 * first rule that fails. The layout may not repeat once CountLine reports more than one, it must
 * follow 11100, and it must be followed by 11200, 11300 or 12000. A failure returns a
 * TransformError with the position, layout, node and message, and null means the line is accepted.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe11110Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineLayout = "11110";
            string node = "<toma3>";

            if (ctx.CountLine(lineLayout) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", string.Format(InterpreterHelper.msgRepetLineCte, lineLayout));
            }

            string previousLine = "11100";
            // IndexOf searches for the previous code inside the list string, so a string holding a
            // single code works as a set of one.
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLinePrevious + previousLine);
            }

            string nextLine = "11200;11300;12000";
            // previousLine is reassigned only to give the code that the next-line message cites;
            // the accepted set is nextLine.
            previousLine = "12000";
            if (nextLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLineNext + previousLine);
            }

            return null;
        }
    }
}
