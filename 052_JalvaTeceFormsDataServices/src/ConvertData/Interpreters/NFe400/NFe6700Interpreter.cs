using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    /// <summary>
    /// Checks the placement of a record with code 6700, reported under "&lt;gPgto&gt;". Check tests
    /// the preceding code and then the following code, with no repeat test. It returns the first
    /// failure as a TransformError, or null.
    /// </summary>
    internal class NFe6700Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string CURRENTLINE = "6700";
            string CURRENTGROUP = "<gPgto>";

            // 6700 is in its own list, so consecutive 6700 lines pass. 6600 may also be skipped,
            // as 6510 and 6550 are accepted directly.
            string prevlineExpected = "6700;6600;6510;6550";

            if (prevlineExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(prevlineExpected));
            }


            // An empty Next passes, since IndexOf returns 0 and nothing else tests for it.
            // Failures here carry the plain next-line message.
            string nextLinesExpected = "2000;6700;7000;8000;9000;9500;9800;9910;9920;10000;10300;20000;21000;27000;30000";

            if (nextLinesExpected.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(nextLinesExpected));
            }

            return null;
        }
    }
}
