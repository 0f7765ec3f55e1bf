/*
 * Checks a "0000" line before conversion. The check fails if "0000" occurs more than once, or if
 * the line after it is anything but "1000". It returns a TransformError for the first rule that
 * fails, or null when the line passes.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe0000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var f = "0000";
            var x = "<enviNFe>";

            // A CountLine result above one for this code is reported with the repeated-line
            // message, formatted with "0000".
            if (ctx.CountLine(f) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, f, x, "", string.Format(InterpreterHelper.msgRepetLineNfe, f));
            }

            // A null or empty next code also fails this test.
            if (ctx.Next != "1000" || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, f, x, "", InterpreterHelper.msgFailedLineNext + "1000");
            }

            return null;
        }
    }
}
