using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe2110Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var f = "2110";
            var x = "<refNFe>";

            // Because 2110 itself is in the list, several of these lines can be chained; for
            // example, a previous "2100" is found at index 30.
            var prev = "2160;2150;2140;2130;2120;2110;2100";
            if (prev.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, f, x, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(prev));
            }

            // The same successor text as in the "2100" check, so the lines that may follow are
            // identical.
            var next = "2110;2120;2130;2140;2150;2160;2180;2190;2195;2200";
            if (next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, f, x, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(next));
            }

            return null;
        }
    }
}
