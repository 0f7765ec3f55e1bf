using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    /// <summary>
    /// Checks the placement of a record with code 7000, reported under "&lt;infAdic&gt;". Check
    /// rejects a repeat, then a preceding code outside its list, then a following code outside its
    /// list. It returns the first failure as a TransformError, or null when the line is accepted.
    /// </summary>
    internal class NFe7000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string CURRENTLINE = "7000";
            string CURRENTGROUP = "<infAdic>";
            string actualValue = string.Empty;

            // More than one occurrence of 7000 fails before the neighbouring codes are checked.
            if (ctx.CountLine(CURRENTLINE) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", string.Format(InterpreterHelper.msgRepetLineNfe, CURRENTLINE));
            }

            // 7000 may follow any payment-block code from 6500 to 6700, so Previous "6500" passes
            // even when no 6510 line came between them.
            string prevlineExpected = "6600;6700;6550;6510;6500";

            if (prevlineExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(prevlineExpected));
            }


            // With no IsNullOrEmpty test, an empty Next is found at index 0 and passes, so 7000
            // may be the last line.
            string nextLinesExpected = "2000;7100;7200;7300;8000;9000;9500;9800;9910;9920;10000;10300;20000;21000;27000;30000";

            if (nextLinesExpected.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLineOptionalNext + InterpreterHelper.GetFirstFourFields(nextLinesExpected));
            }

            return null;
        }
    }
}
