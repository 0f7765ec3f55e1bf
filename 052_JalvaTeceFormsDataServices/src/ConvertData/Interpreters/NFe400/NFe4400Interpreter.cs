/*
 * Checks the placement of a record with code 4400, reported under "<vNFTot>". Check rejects a
 * repeat, then a preceding code outside a ten-entry list, then any following code other than 5000.
 * It returns the first failure as a TransformError, or null when the line is accepted.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe4400Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string CURRENTLINE = "4400";
            string CURRENTGROUP = "<vNFTot>";
            string actualValue = string.Empty;

            // A second occurrence of 4400 fails before the neighbouring codes are checked.
            if (ctx.CountLine(CURRENTLINE) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", string.Format(InterpreterHelper.msgRepetLineNfe, CURRENTLINE));
            }

            // Every record from 4000 through 4397 listed here may come directly before 4400, so
            // the optional groups between them may all be absent.
            string prevlineExpected = "4000;4100;4200;4300;4350;4370;4380;4390;4395;4397";

            if (prevlineExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(prevlineExpected));
            }


            // 5000 is the only allowed follower. A Next of "50" would also be found, because the
            // test is a substring search.
            string nextLinesExpected = "5000";

            if (nextLinesExpected.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(nextLinesExpected));
            }

            return null;
        }
    }
}
