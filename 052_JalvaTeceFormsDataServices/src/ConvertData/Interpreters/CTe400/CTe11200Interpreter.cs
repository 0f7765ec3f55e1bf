using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe11200Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "11200";
            string tag = "<ide>";

            // The code "11200" is passed to CountLine, and any count above 1 stops the method
            // here.
            if (ctx.CountLine(line) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", string.Format(InterpreterHelper.msgRepetLineCte, line));
            }

            // With substring matching, Previous "11121" is found at index 6 and passes. Previous
            // "11120" is not a substring of this list, so it fails.
            string firstExpected = "11110;11121;";
            string firstExpectedMsg = firstExpected;
            if (firstExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + firstExpectedMsg);
            }

            string nextExpected = "11210;11220;11300;12000";
            string nextExpectedMsg = "12000";
            if (nextExpected.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + nextExpectedMsg);
            }

            return null;
        }
    }
}
