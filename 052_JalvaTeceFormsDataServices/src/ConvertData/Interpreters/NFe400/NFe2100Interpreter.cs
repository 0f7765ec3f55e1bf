using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe2100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var f = "2100";
            var x = "<ide>";

            if (ctx.CountLine(f) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, f, x, "", string.Format(InterpreterHelper.msgRepetLineNfe, f));
            }

            if (ctx.Previous != "2000")
            {
                return new TransformError(ctx.ActualLine + 1, f, x, "", InterpreterHelper.msgFailedLinePrevious + "2000");
            }

            // Membership is a substring search on this text; for example, a next code of "2150" is
            // found at index 20 and passes.
            var next = "2110;2120;2130;2140;2150;2160;2180;2190;2195;2200";
            // IndexOf of an empty string returns 0, so the IsNullOrEmpty test is what rejects an
            // empty next code.
            if (next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                // The expected codes in this message come from GetFirstFourFields applied to the
                // whole list.
                return new TransformError(ctx.ActualLine + 1, f, x, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(next));
            }

            return null;
        }
    }
}
