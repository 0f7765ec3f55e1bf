using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe2120Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var f = "2120";
            var x = "<refNF>";

            var prev = "2160;2150;2140;2130;2120;2110;2100";
            // There is no IsNullOrEmpty test here, so an empty previous code gives IndexOf 0 and
            // is accepted.
            if (prev.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, f, x, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(prev));
            }

            var next = "2110;2120;2130;2140;2150;2160;2180;2190;2195;2200";
            // An empty next code also yields index 0 from IndexOf, so the IsNullOrEmpty part is
            // what turns it into an error.
            if (next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, f, x, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(next));
            }

            return null;
        }
    }
}
