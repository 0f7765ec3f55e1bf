using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    /// <summary>
    /// Checks the placement of a record with code 6550, reported under "&lt;card&gt;". Check
    /// requires the preceding code to be 6510 and then tests the following code. It returns the
    /// first failure as a TransformError, or null.
    /// </summary>
    internal class NFe6550Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string CURRENTLINE = "6550";
            string CURRENTGROUP = "<card>";

            // 6550 may come only directly after 6510, so two 6550 lines in a row fail here.
            string prevlineExpected = "6510";

            if (prevlineExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(prevlineExpected));
            }


            // 6550 is absent from this list, and Next "6510" is found after the comma. An empty
            // Next passes because IndexOf returns 0 and nothing else tests for it.
            string nextLinesExpected = "2000;6510,6600;6700;7000;8000;9000;9500;9800;9910;9920;10000;10300;20000;21000;27000;30000";

            if (nextLinesExpected.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLineOptionalNext + InterpreterHelper.GetFirstFourFields(nextLinesExpected));
            }

            return null;
        }
    }
}
