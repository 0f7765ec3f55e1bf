/*
 * Checks the placement of a record with code 4395, reported under "<gEstornoCred>". Check returns
 * the first failure among three ordered tests as a TransformError: a repeat, the preceding code
 * and the following code. A null result means the line is accepted.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe4395Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string CURRENTLINE = "4395";
            string CURRENTGROUP = "<gEstornoCred>";
            string actualValue = string.Empty;

            // A repeated 4395 is rejected before the neighbouring codes are checked.
            if (ctx.CountLine(CURRENTLINE) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", string.Format(InterpreterHelper.msgRepetLineNfe, CURRENTLINE));
            }

            // Any of 4390, 4380, 4370 or 4350 may come directly before 4395; the search is a
            // substring test over the whole list.
            string prevlineExpected = "4390;4380;4370;4350";

            if (prevlineExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(prevlineExpected));
            }


            // 4397, 4400 or 5000 may follow. An empty Next matches at index 0, so the
            // IsNullOrEmpty test is what rejects a missing next line.
            string nextLinesExpected = "4397;4400;5000";

            if (nextLinesExpected.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(nextLinesExpected));
            }

            return null;
        }
    }
}
