/*
 * Checks the placement of a record with code 4390, reported under "<gMono>". Check rejects a
 * repeat, then a preceding code outside its list, then a following code outside its list. It
 * returns null only when all three tests pass.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe4390Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string CURRENTLINE = "4390";
            string CURRENTGROUP = "<gMono>";
            string actualValue = string.Empty;

            // More than one occurrence of 4390 fails before the neighbouring codes are looked at.
            if (ctx.CountLine(CURRENTLINE) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", string.Format(InterpreterHelper.msgRepetLineNfe, CURRENTLINE));
            }

            // 4390 may follow 4380, 4370 or 4350, so the records between 4350 and 4390 may be left
            // out.
            string prevlineExpected = "4380;4370;4350";

            if (prevlineExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(prevlineExpected));
            }


            // An empty Next is found at index 0 by IndexOf and passes that test, but the
            // IsNullOrEmpty test then rejects it, so 4390 can never be the last line.
            string nextLinesExpected = "4400;4395;4397;5000";

            if (nextLinesExpected.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(nextLinesExpected));
            }

            return null;
        }
    }
}
