/*
 * Checks where a record with code 4370 may sit among the input lines, and reports any failure
 * under the group "<gIBSMun>". Check runs three tests in a fixed order: a repeat test, a test on
 * the preceding record code and a test on the following one. It returns the first failure as a
 * TransformError, or null when the line is placed correctly.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe4370Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string CURRENTLINE = "4370";
            string CURRENTGROUP = "<gIBSMun>";
            string actualValue = string.Empty;

            // A second occurrence of 4370 is rejected before placement is examined.
            if (ctx.CountLine(CURRENTLINE) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", string.Format(InterpreterHelper.msgRepetLineNfe, CURRENTLINE));
            }

            string prevlineExpected = "4365";

            // IndexOf searches the list as one string, so Previous "4365" is found at index 0 and
            // passes.
            if (prevlineExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(prevlineExpected));
            }


            string nextLinesExpected = "4380,4390,4395;4397";

            // Separators play no part in the search, so "4395" is found after either a comma or a
            // semicolon. An empty Next gives IndexOf 0, so only the IsNullOrEmpty test rejects it.
            if (nextLinesExpected.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(nextLinesExpected));
            }

            return null;
        }
    }
}
