using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    /// <summary>
    /// Checks the placement of a record with code 6500, reported under "&lt;pag&gt;". Check tests
    /// the preceding code and then requires the next line to be 6510. It returns the first failure
    /// as a TransformError, or null.
    /// </summary>
    internal class NFe6500Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string CURRENTLINE = "6500";
            string CURRENTGROUP = "<pag>";
            string actualValue = string.Empty;

            // 6500 is not in this list, so a 6500 right after another 6500 fails here, even though
            // there is no repeat test.
            string prevlineExpected = "6100;6000;5710;5700;5600;5500;5400;5300;5200;5100;5000";

            if (prevlineExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(prevlineExpected));
            }


            // 6510 is the only allowed follower. An empty Next passes IndexOf at index 0 and is
            // rejected by the IsNullOrEmpty test.
            string nextLinesExpected = "6510";

            if (nextLinesExpected.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLineOptionalNext + InterpreterHelper.GetFirstFourFields(nextLinesExpected));
            }

            return null;
        }
    }
}
