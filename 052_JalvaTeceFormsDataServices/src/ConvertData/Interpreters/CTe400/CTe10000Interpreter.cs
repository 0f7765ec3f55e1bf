using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe10000Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Starts as an empty string and is copied into the shared static on every Check call.
        /// </summary>
        public string DocumentNumber = string.Empty;

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            // This assignment happens before any check, so the static holds this value even when
            // an error is returned below.
            AbstractTransformToXmlEngine.CurrentDocumentNumber = DocumentNumber;

            string line = "10000";
            string tag = "<CTe>";

            string firstExpected = "00001";
            string firstExpectedMsg = firstExpected;
            // A wrong previous line is only reported when ActualLine is 2. At any other position
            // this check falls through to the next-line test.
            if (firstExpected.IndexOf(ctx.Previous) < 0)
            {
                if (ctx.ActualLine == 2)
                {
                    return new TransformError(ctx.ActualLine, line, tag, "", InterpreterHelper.msgFailedLinePrevious + firstExpected);
                }
            }

            string nextExpected = "11000";
            string nextExpectedMsg = nextExpected;
            if (nextExpected.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + nextExpectedMsg);
            }

            return null;
        }
    }
}
