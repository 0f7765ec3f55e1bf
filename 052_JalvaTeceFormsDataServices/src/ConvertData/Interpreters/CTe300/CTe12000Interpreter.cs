/*
 * Validates a layout 12000 line (node <emit>). It makes no parent or repetition check and only
 * tests position: the line before it must be one that can end the preceding section, from 11110 or
 * 11121 up to any 11300 sub-part, and the next line must be 12010. The first failure returns a
 * TransformError, and null means the line is accepted.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe12000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineLayout = "12000";
            string node = "<emit>";

            // This covers both paths into 12000: directly after the 11110 or 11121 block, or after
            // 11300 and its sub-lines; the message cites only 11110 and 11121.
            string previousLine = "11110;11121;11300;11310;11311;11327;11328;11329;11340;11350";
            string text = "11110;11121";
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLinePrevious + text);
            }

            // text now serves both as the one accepted next code and as the message code, so 12010
            // must always follow.
            text = "12010";
            if (text.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLineNext + text);
            }

            return null;
        }
    }
}
