using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    /// <summary>
    /// Checks the placement of a record with code 6510, reported under "&lt;detPag&gt;". Check
    /// tests only the preceding code and then the following code, returning the first failure as a
    /// TransformError or null.
    /// </summary>
    internal class NFe6510Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string CURRENTLINE = "6510";
            string CURRENTGROUP = "<detPag>";

            // 6510 and 6550 are both accepted before 6510, so groups like 6510, 6550, 6510 pass
            // line by line.
            string prevlineExpected = "6500;6510;6550";

            if (prevlineExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(prevlineExpected));
            }


            // The comma between 6510 and 6550 makes no difference to the substring search. With no
            // IsNullOrEmpty test, an empty Next is found at index 0 and passes.
            string nextLinesExpected = "2000;6510,6550;6600;6700;7000;8000;9000;9500;9800;9910;9920;10000;10300;20000;21000;27000;30000";

            if (nextLinesExpected.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLineOptionalNext + InterpreterHelper.GetFirstFourFields(nextLinesExpected));
            }

            return null;
        }
    }
}
