/*
 * Checks the placement of a layout 11120 line (node <toma4>) and returns the first rule that fails
 * as a TransformError, or null. The layout may occur only once, its predecessor must be 11100 or
 * 11121, and the next line must be 11121, which makes 11120 always open a pair with the 11121 line
 * that follows.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe11120Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineLayout = "11120";
            string node = "<toma4>";

            if (ctx.CountLine(lineLayout) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", string.Format(InterpreterHelper.msgRepetLineCte, lineLayout));
            }

            string previousLine = "11100;11121";
            string text = "11100";
            // 11121 is accepted here as well, but the message built from text cites only 11100.
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLinePrevious + text);
            }

            // text now serves both as the one accepted next code and as the code named in the
            // message.
            text = "11121";

            if (text.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLineNext + text);
            }

            return null;
        }
    }
}
