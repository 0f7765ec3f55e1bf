using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe11220Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "11220";
            string tag = "<gPagAntecipado>";

            // Listing 11220 here, and again in the successor list, lets runs of consecutive 11220
            // lines pass both ordering checks.
            string firstExpected = "11110;11121;11200;11210;11211;11220";
            string firstExpectedMsg = firstExpected;
            if (firstExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + firstExpectedMsg);
            }

            // Only the successor is checked here; Next "11310", for example, is not contained in
            // this list and fails.
            string nextExpected = "11220;11300;12000";
            string nextExpectedMsg = nextExpected;
            if (nextExpected.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + nextExpectedMsg);
            }

            return null;
        }
    }
}
