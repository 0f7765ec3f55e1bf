using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe11121Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "11121";
            string tag = "<enderToma>";

            if (ctx.CountLine(line) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", string.Format(InterpreterHelper.msgRepetLineCte, line));
            }

            // Only 11120 is accepted before this line, which ties 11121 to the 11120 line it
            // follows.
            string firstExpected = "11120";
            string firstExpectedMsg = "11120";
            if (firstExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + firstExpected);
            }

            // This list includes 11121 itself, but the CountLine check above already rejects a
            // second 11121, so in practice the other codes are the reachable successors.
            string nextExpected = "11121;11200;11210;11220;11300;12000";
            string nextExpectedMsg = "12000";
            if (nextExpected.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + nextExpectedMsg);
            }

            return null;
        }
    }
}
