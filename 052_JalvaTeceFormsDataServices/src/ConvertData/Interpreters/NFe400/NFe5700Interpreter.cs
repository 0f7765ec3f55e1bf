using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    /// <summary>
    /// Checks the placement of a record with code 5700, reported under "&lt;vol&gt;". Check has no
    /// repeat test and tests the preceding code and then the following code. It returns the first
    /// failure as a TransformError, or null.
    /// </summary>
    internal class NFe5700Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string CURRENTLINE = "5700";
            string CURRENTGROUP = "<vol>";

            // 5700 and 5710 are both in this list, so runs such as 5700, 5710, 5710, 5700 are
            // accepted line by line.
            string prevlineExpected = "5000;5100;5200;5300;5400;5500;5600;5700;5710";

            if (prevlineExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(prevlineExpected));
            }


            // An empty Next matches at index 0 and is rejected by the IsNullOrEmpty test, so 5700
            // cannot be the last line.
            string nextLinesExpected = "2000;5700;5710;6000;6100;6500";

            if (nextLinesExpected.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLineOptionalNext + InterpreterHelper.GetFirstFourFields(nextLinesExpected));
            }

            return null;
        }
    }
}
