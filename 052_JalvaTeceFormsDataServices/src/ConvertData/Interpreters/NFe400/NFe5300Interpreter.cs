/*
 * Checks the placement of a record with code 5300, reported under "<veicTransp>". Check runs three
 * ordered tests: a repeat, the preceding code and the following code. It returns the first failure
 * as a TransformError, or null when the line is accepted.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe5300Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string CURRENTLINE = "5300";
            string CURRENTGROUP = "<veicTransp>";
            string actualValue = string.Empty;

            // More than one occurrence of 5300 is rejected first.
            if (ctx.CountLine(CURRENTLINE) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", string.Format(InterpreterHelper.msgRepetLineNfe, CURRENTLINE));
            }

            // 5300 may follow 5000, 5100 or 5200, so either or both of the two middle records may
            // be left out.
            string prevlineExpected = "5000;5100;5200";

            if (prevlineExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(prevlineExpected));
            }


            // The followers start at 5400, or are 2000. An empty Next is found at index 0 by
            // IndexOf, so only the IsNullOrEmpty test rejects it and 5300 cannot end the input.
            string nextLinesExpected = "2000;5400;5500;5600;5700;6000;6100;6500";

            if (nextLinesExpected.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLineOptionalNext + InterpreterHelper.GetFirstFourFields(nextLinesExpected));
            }

            return null;
        }
    }
}
