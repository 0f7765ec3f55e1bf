/*
 * Checks the placement of a record with code 4397, reported under "<gTribSN>". Check tests in
 * order for a repeat, for an allowed preceding code and for an allowed following code. It returns
 * the first failure as a TransformError, or null when all three pass.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe4397Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string CURRENTLINE = "4397";
            string CURRENTGROUP = "<gTribSN>";
            string actualValue = string.Empty;

            // More than one occurrence of 4397 fails first.
            if (ctx.CountLine(CURRENTLINE) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", string.Format(InterpreterHelper.msgRepetLineNfe, CURRENTLINE));
            }

            // Five codes may come before 4397, from 4350 to 4395. Since the list is searched as
            // one string, Previous "4390" is found at index 15.
            string prevlineExpected = "4350;4370;4380;4390;4395";

            if (prevlineExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(prevlineExpected));
            }


            // Only 4400 or 5000 may follow. An empty Next passes IndexOf at index 0 and is
            // rejected by the IsNullOrEmpty test.
            string nextLinesExpected = "4400;5000";

            if (nextLinesExpected.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(nextLinesExpected));
            }

            return null;
        }
    }
}
