/*
 * Checks the placement of a record with code 5100, reported under "<transporta>". Check runs a
 * repeat test, a preceding-code test and a following-code test in that order. It returns the first
 * failure as a TransformError, or null when all three pass.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe5100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string CURRENTLINE = "5100";
            string CURRENTGROUP = "<transporta>";

            // More than one occurrence of 5100 is rejected before placement is examined.
            if (ctx.CountLine(CURRENTLINE) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", string.Format(InterpreterHelper.msgRepetLineNfe, CURRENTLINE));
            }

            // 5100 must come directly after 5000, or after a fragment of that code, since IndexOf
            // does a substring search.
            string prevlineExpected = "5000";

            if (prevlineExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(prevlineExpected));
            }


            // The followers are the same as those allowed for 5000, minus 5100 itself. An empty
            // Next passes IndexOf at index 0 but fails the IsNullOrEmpty test.
            string nextLinesExpected = "2000;5200;5300;5400;5500;5600;5700;6000;6100;6500";

            if (nextLinesExpected.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLineOptionalNext + InterpreterHelper.GetFirstFourFields(nextLinesExpected));
            }

            return null;
        }
    }
}
