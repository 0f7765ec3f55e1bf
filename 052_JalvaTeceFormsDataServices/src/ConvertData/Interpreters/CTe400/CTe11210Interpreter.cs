using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe11210Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "11210";
            string tag = "<gCompraGov>";

            if (ctx.CountLine(line) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", string.Format(InterpreterHelper.msgRepetLineCte, line));
            }

            // The previous line must occur within this list, so 11210 can come right after either
            // 11110 or 11121, or after 11200.
            string firstExpected = "11110;11121;11200";
            string firstExpectedMsg = firstExpected;
            if (firstExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + firstExpectedMsg);
            }

            // 11211 is accepted next. Unlike the earlier lines in this block, the message here
            // lists every accepted successor.
            string nextExpected = "11211;11220;11300;12000";
            string nextExpectedMsg = nextExpected;
            if (nextExpected.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + nextExpectedMsg);
            }

            return null;
        }
    }
}
