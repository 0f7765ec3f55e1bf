using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe11120Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "11120";
            string tag = "<toma4>";

            if (ctx.CountLine(line) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", string.Format(InterpreterHelper.msgRepetLineCte, line));
            }

            // Both 11100 and 11121 are accepted as the previous line, but the error message names
            // only 11100.
            string firstExpected = "11100;11121";
            string firstExpectedMsg = "11100";
            if (firstExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + firstExpectedMsg);
            }

            // 11121 is the only allowed successor, so a 11120 line is always followed by its 11121
            // line.
            string nextExpected = "11121";
            string nextExpectedMsg = nextExpected;
            if (nextExpected.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + nextExpectedMsg);
            }

            return null;
        }
    }
}
