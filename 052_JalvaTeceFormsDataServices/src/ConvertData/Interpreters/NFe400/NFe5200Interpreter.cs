/*
 * Checks the placement of a record with code 5200, reported under "<retTransp>". Check rejects a
 * repeat, then a preceding code other than 5000 or 5100, then a following code outside its list.
 * It returns the first failure as a TransformError, or null on success.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe5200Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string CURRENTLINE = "5200";
            string CURRENTGROUP = "<retTransp>";
            string actualValue = string.Empty;

            // A second occurrence of 5200 fails before the neighbouring codes are checked.
            if (ctx.CountLine(CURRENTLINE) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", string.Format(InterpreterHelper.msgRepetLineNfe, CURRENTLINE));
            }

            // Accepting both 5000 and 5100 lets 5100 be absent. For example, Previous "5000" is
            // found at index 0.
            string prevlineExpected = "5000;5100";

            if (prevlineExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(prevlineExpected));
            }


            // The list drops 5100 and 5200 compared with the list for 5100. An empty Next matches
            // at index 0 and is rejected only by the IsNullOrEmpty test.
            string nextLinesExpected = "2000;5300;5400;5500;5600;5700;6000;6100;6500";

            if (nextLinesExpected.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLineOptionalNext + InterpreterHelper.GetFirstFourFields(nextLinesExpected));
            }

            return null;
        }
    }
}
