/*
 * Validates a layout 11121 line (node <enderToma>) with three ordered checks. It may not repeat,
 * it must come directly after 11120, and the following line must be 11121, 11200, 11300 or 12000.
 * The first check that fails returns its TransformError, and null means the line is in a valid
 * place.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe11121Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineLayout = "11121";
            string node = "<enderToma>";

            if (ctx.CountLine(lineLayout) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", string.Format(InterpreterHelper.msgRepetLineCte, lineLayout));
            }

            string previousLine = "11120";
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLinePrevious + previousLine);
            }

            // previousLine is reused as the list of accepted next codes, while nextLine holds only
            // the code cited in the error message.
            previousLine = "11121;11200;11300;12000";
            string nextLine = "12000";
            // A Next such as 11300 is found in this list because IndexOf searches the joined
            // string; an empty Next fails through the IsNullOrEmpty test.
            if (previousLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLineNext + nextLine);
            }

            return null;
        }
    }
}
