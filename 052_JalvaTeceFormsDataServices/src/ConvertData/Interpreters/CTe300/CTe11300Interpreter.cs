using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe11300Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineLayout = "11300";
            string node = "<compl>";

            if (ctx.CountLine(lineLayout) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", string.Format(InterpreterHelper.msgRepetLineCte, lineLayout));
            }

            string previousLine = "11110;11121;11200";
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLinePrevious + previousLine);
            }

            // Worked case: a Next of 11340 is found at index 12 of this string and passes, while a
            // Next of 11200 is absent and fails.
            string nextLine = "11310;11320;11340;11350;12000";
            // text is only the code quoted in the failure message, not the accepted set.
            string text = "12000";
            if (nextLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLineNext + text);
            }

            return null;
        }
    }
}
