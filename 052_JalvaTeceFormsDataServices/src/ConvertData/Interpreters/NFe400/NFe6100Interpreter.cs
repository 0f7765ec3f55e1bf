using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    /// <summary>
    /// Checks the placement of a record with code 6100, reported under "&lt;dup&gt;". Check has no
    /// repeat test; it tests the preceding code and then the following code. It returns the first
    /// failure as a TransformError, or null.
    /// </summary>
    internal class NFe6100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string CURRENTLINE = "6100";
            string CURRENTGROUP = "<dup>";
            string actualValue = string.Empty;

            // 6100 is in its own list, so repeated 6100 lines pass one after another, and 6000 may
            // be absent before them.
            string prevlineExpected = "6100;6000;5710;5700;5600;5500;5400;5300;5200;5100;5000";

            if (prevlineExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(prevlineExpected));
            }


            // An empty Next matches at index 0 and is then rejected by the IsNullOrEmpty test.
            string nextLinesExpected = "2000;6100;6500";

            if (nextLinesExpected.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLineOptionalNext + InterpreterHelper.GetFirstFourFields(nextLinesExpected));
            }

            return null;
        }
    }
}
