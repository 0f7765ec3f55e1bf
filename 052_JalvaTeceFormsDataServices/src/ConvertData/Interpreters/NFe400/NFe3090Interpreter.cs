/*
 * Validates the neighbours of a 3090 record. The preceding record must be in the previous list or
 * be 3090 itself, and a following record must exist and appear in the next list. The first failure
 * returns a TransformError, null accepts the line, and no occurrence count is checked.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3090Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            //<imposto>
            string line = "3090";//Imposto
            string field = "<imposto>";

            string validLinesPrevious = "3050;3043;3042;3041;3040;3030;3020;3010;3008;3007;3005;3002;3000";
            // 3090 is absent from the previous list, so the Equals test is what lets one 3090
            // follow another.
            if (validLinesPrevious.IndexOf(ctx.Previous) < 0 && !ctx.Previous.Equals(line))
                return new TransformError(ctx.ActualLine + 1, line, field, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(validLinesPrevious));

            string validLinesNext = "3000;3090;3100;3101;3103;3105;3106;3110;3113;3116;3118;3120;3121;3123;3126;3130;3133;3136;3140;3143;3146;3150;3153;3160;3180;3195;3197;3200;3210;3220;3230;3231;3240;3250;3300;3310;3320;3330;3331;3400;3401;3450;3460;3466;3500;3600;3700;3710;3750;3800;3990;4000";
            if (validLinesNext.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, line, field, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(validLinesNext));

            return null;
        }
    }
}
