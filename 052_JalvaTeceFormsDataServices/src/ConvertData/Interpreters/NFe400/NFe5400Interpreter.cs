/*
 * Checks the placement of a record with code 5400, reported under "<reboque>". Check has no repeat
 * test, so only the preceding and following codes are tested. Null is returned when both are
 * allowed.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe5400Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string actualValue = string.Empty;

            // 5400 is in its own preceding list, so consecutive 5400 lines pass.
            string prevlineExpected = "5400;5300;5200;5100;5000";

            if (prevlineExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, "5400", "<reboque>", "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(prevlineExpected));
            }


            // 5400 is again accepted as a follower, and 5500 and 5600 are not. An empty Next is
            // rejected by the IsNullOrEmpty test.
            string nextLinesExpected = "2000;5400;5700;6000;6100;6500";

            if (nextLinesExpected.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, "5400", "<reboque>", "", InterpreterHelper.msgFailedLineOptionalNext + InterpreterHelper.GetFirstFourFields(nextLinesExpected));
            }

            return null;
        }
    }
}
