using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe2000Interpreter : AbstractInterpreter
    {
        public string DocumentNumber = string.Empty;

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            // This assignment comes before the checks, so the engine-wide value changes even when
            // this method returns an error.
            AbstractTransformToXmlEngine.CurrentDocumentNumber = DocumentNumber;

            var f = "2000";
            var x = "<NFe>";

            // There is no CountLine test, so "2000" may repeat. On any line other than 2, every
            // previous code is accepted.
            if (ctx.Previous != "1000" && ctx.ActualLine == 2)
            {
                return new TransformError(ctx.ActualLine + 1, f, x, "", InterpreterHelper.msgFailedLinePrevious + "1000");
            }

            if (ctx.Next != "2100" || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, f, x, "", InterpreterHelper.msgFailedLineNext + "2100");
            }

            return null;
        }
    }
}
