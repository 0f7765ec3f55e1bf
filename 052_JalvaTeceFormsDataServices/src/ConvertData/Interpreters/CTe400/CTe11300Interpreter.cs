using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe11300Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "11300";
            string tag = "<compl>";

            if (ctx.CountLine(line) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", string.Format(InterpreterHelper.msgRepetLineCte, line));
            }

            // The accepted previous lines are the same set that 11220 accepts, minus nothing, so
            // 11300 may close the block at any of those points.
            string firstExpected = "11110;11121;11200;11210;11211;11220";
            string firstExpectedMsg = firstExpected;
            if (firstExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + firstExpectedMsg);
            }

            // Five codes are accepted, but the error message names only 12000.
            string nextExpected = "11310;11320;11340;11350;12000";
            string nextExpectedMsg = "12000";
            if (nextExpected.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + nextExpectedMsg);
            }

            return null;
        }
    }
}
