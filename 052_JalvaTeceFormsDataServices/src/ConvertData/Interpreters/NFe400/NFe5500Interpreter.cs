using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    /// <summary>
    /// Checks the placement of a record with code 5500, reported under "&lt;vagao&gt;". Check has
    /// no repeat test and tests only the preceding and following codes. It returns the first
    /// failure as a TransformError, or null.
    /// </summary>
    internal class NFe5500Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string CURRENTLINE = "5500";
            string CURRENTGROUP = "<vagao>";

            // 5500 is not in this list, so a 5500 directly after another 5500 fails here, even
            // without a repeat test.
            string prevlineExpected = "5200;5100;5000";

            if (prevlineExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(prevlineExpected));
            }


            // An empty Next matches at index 0 and is then rejected by the IsNullOrEmpty test.
            string nextLinesExpected = "2000;5600;5700;6000;6100;6500";

            if (nextLinesExpected.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLineOptionalNext + InterpreterHelper.GetFirstFourFields(nextLinesExpected));
            }

            return null;
        }
    }
}
