/*
 * Checks the placement of a record with code 5000, reported under "<transp>". Check rejects a
 * repeat, then a preceding code outside its list, then a following code outside its list. A
 * following-code failure carries the optional-next message instead of the plain next-line message.
 * Null means the line is accepted.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe5000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string CURRENTLINE = "5000";
            string CURRENTGROUP = "<transp>";
            string actualValue = string.Empty;

            // 5000 may appear only once; more than one occurrence fails first.
            if (ctx.CountLine(CURRENTLINE) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", string.Format(InterpreterHelper.msgRepetLineNfe, CURRENTLINE));
            }

            // Previous may be 4400, or any earlier code from 4397 down to 4000, when 4400 is
            // absent. The search is a substring test over the whole list.
            string prevlineExpected = "4400;4397;4395;4390;4380;4350;4300;4200;4100;4000";

            if (prevlineExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(prevlineExpected));
            }


            // 2000 is accepted as a follower along with the codes 5100 through 6500. An empty Next
            // matches at index 0 and is then rejected by the IsNullOrEmpty test.
            string nextLinesExpected = "2000;5100;5200;5300;5400;5500;5600;5700;6000;6100;6500";

            if (nextLinesExpected.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, CURRENTLINE, CURRENTGROUP, "", InterpreterHelper.msgFailedLineOptionalNext + InterpreterHelper.GetFirstFourFields(nextLinesExpected));
            }

            return null;
        }
    }
}
