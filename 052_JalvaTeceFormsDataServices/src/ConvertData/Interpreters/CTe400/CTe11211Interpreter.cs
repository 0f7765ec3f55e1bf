using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe11211Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "11211";
            string tag = "<gCompraGov>";

            // Including 11211 in the accepted previous lines is what allows consecutive 11211
            // lines after a single 11210.
            string firstExpected = "11210;11211";
            string firstExpectedMsg = firstExpected;
            if (firstExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + firstExpectedMsg);
            }

            // Example: with three 11211 lines, the first two see Next "11211" and pass, and the
            // last must see 11220, 11300 or 12000.
            string nextExpected = "11211;11220;11300;12000";
            string nextExpectedMsg = nextExpected;
            if (nextExpected.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + nextExpectedMsg);
            }

            return null;
        }
    }
}
