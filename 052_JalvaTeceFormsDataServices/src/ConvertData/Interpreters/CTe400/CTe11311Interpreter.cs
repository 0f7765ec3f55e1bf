using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe11311Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "11311";
            string tag = "<pass>";

            // Listing 11311 here lets any number of consecutive 11311 lines follow one 11310,
            // while the message names only 11310.
            string firstExpected = "11310;11311";
            string firstExpectedMsg = "11310";
            if (firstExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + firstExpectedMsg);
            }

            // This matches the successor set of 11310, so a run of 11311 lines ends on the same
            // codes a bare 11310 could.
            string nextExpected = "11311;11320;11340;11350;12000";
            string nextExpectedMsg = "12000";
            if (nextExpected.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + nextExpectedMsg);
            }

            return null;
        }

    }
}
