using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    /// <summary>
    /// Checks the placement of a record with code 6600, reported under "&lt;infIntermed&gt;". Check
    /// tests the preceding code and then the following code. It returns the first failure as a
    /// TransformError, or null when both are allowed.
    /// </summary>
    internal class NFe6600Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string CURRENTLINE = "6600";
            string CURRENTGROUP = "<infIntermed>";
            string actualValue = string.Empty;

            // Either 6510 or 6550 passes; the comma does not matter to the substring search, and
            // 6600 itself is not accepted.
            string prevlineExpected = "6510,6550";

            if (prevlineExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(prevlineExpected));
            }


            // There is no IsNullOrEmpty test, so an empty Next is found at index 0 and passes,
            // letting 6600 end the input.
            string nextLinesExpected = "2000;6700;7000;8000;9000;9500;9800;9910;9920;10000;10300;20000;21000;27000;30000";

            if (nextLinesExpected.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLineOptionalNext + InterpreterHelper.GetFirstFourFields(nextLinesExpected));
            }

            return null;
        }
    }
}
