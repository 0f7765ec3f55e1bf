using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    /// <summary>
    /// Checks the placement of a record with code 5710, reported under "&lt;lacres&gt;". Check
    /// tests only the preceding code and then the following code, returning the first failure as a
    /// TransformError or null when both are allowed.
    /// </summary>
    internal class NFe5710Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string CURRENTLINE = "5710";
            string CURRENTGROUP = "<lacres>";

            // 5710 may come only after 5700 or after another 5710, so a chain of 5710 lines must
            // start under a 5700.
            string prevlineExpected = "5700;5710";

            if (prevlineExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(prevlineExpected));
            }


            // An empty Next passes IndexOf at index 0 but fails the IsNullOrEmpty test.
            string nextLinesExpected = "2000;5700;5710;6000;6100;6500";

            if (nextLinesExpected.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLineOptionalNext + InterpreterHelper.GetFirstFourFields(nextLinesExpected));
            }

            return null;
        }
    }
}
