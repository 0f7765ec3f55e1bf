/*
 * Checks the placement of a record with code 4380, reported under "<gCBS>". Check tests in order
 * for a repeat, then an allowed preceding code, then an allowed following code. It returns the
 * first failing test as a TransformError, or null when all three pass.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe4380Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string CURRENTLINE = "4380";
            string CURRENTGROUP = "<gCBS>";
            string actualValue = string.Empty;

            // The code may appear at most once; more than one occurrence fails here first.
            if (ctx.CountLine(CURRENTLINE) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", string.Format(InterpreterHelper.msgRepetLineNfe, CURRENTLINE));
            }

            string prevlineExpected = "4370;4350";

            // The list is searched as one string, so Previous "4370" passes, and so would any
            // fragment of it such as "43".
            if (prevlineExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(prevlineExpected));
            }


            string nextLinesExpected = "4397;4395;4390;4400;5000";

            // The following code must be 4397, 4395, 4390, 4400 or 5000. An empty Next is found at
            // index 0, so only the IsNullOrEmpty test catches it.
            if (nextLinesExpected.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(nextLinesExpected));
            }

            return null;
        }
    }
}
