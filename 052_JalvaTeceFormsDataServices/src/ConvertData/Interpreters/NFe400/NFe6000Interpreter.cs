using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    /// <summary>
    /// Checks the placement of a record with code 6000, reported under "&lt;fat&gt;". Check rejects
    /// a repeat, then a preceding code outside its list, then a following code other than 2000,
    /// 6100 or 6500. It returns the first failure as a TransformError, or null when the line is
    /// accepted.
    /// </summary>
    internal class NFe6000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string CURRENTLINE = "6000";
            string CURRENTGROUP = "<fat>";
            string actualValue = string.Empty;

            // More than one occurrence of 6000 fails before the neighbouring codes are checked.
            if (ctx.CountLine(CURRENTLINE) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", string.Format(InterpreterHelper.msgRepetLineNfe, CURRENTLINE));
            }

            // Any code from 5000 through 5710 in this list may come directly before 6000. The
            // search is a substring test over the whole string.
            string prevlineExpected = "5710;5700;5600;5500;5400;5300;5200;5100;5000";

            if (prevlineExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(prevlineExpected));
            }


            // An empty Next is found at index 0, so the IsNullOrEmpty test is what rejects a
            // missing follower.
            string nextLinesExpected = "2000;6100;6500";

            if (nextLinesExpected.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLineOptionalNext + InterpreterHelper.GetFirstFourFields(nextLinesExpected));
            }

            return null;
        }
    }
}
