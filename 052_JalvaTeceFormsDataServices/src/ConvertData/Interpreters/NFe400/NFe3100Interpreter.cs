/*
 * Validates a 3100 record's neighbours. The preceding record must be 3090, one of the earlier
 * codes in the list, or another 3100. The next record must exist and be 3000 or one of the listed
 * codes from 3180 onward. The first failure returns a TransformError; otherwise the result is
 * null.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            //<ICMS00>
            string line = "3100";//ICMS00
            string field = "<ICMS00>";

            string validLinesPrevious = "3090;3050;3043;3042;3041;3040;3030;3020;3010;3008;3007;3005;3002;3000";
            if (validLinesPrevious.IndexOf(ctx.Previous) < 0 && !ctx.Previous.Equals(line))
                return new TransformError(ctx.ActualLine + 1, line, field, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(validLinesPrevious));

            // No record from 3090 through 3153 appears in this list, so none of those can follow
            // 3100 directly.
            string validLinesNext = "3000;3180;3195;3200;3210;3220;3230;3231;3240;3250;3300;3310;3320;3330;3331;3400;3401;3450;3460;3466;3500;3600;3700;3710;3750;3800;3990;4000";
            if (validLinesNext.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, line, field, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(validLinesNext));

            return null;
        }
    }
}
