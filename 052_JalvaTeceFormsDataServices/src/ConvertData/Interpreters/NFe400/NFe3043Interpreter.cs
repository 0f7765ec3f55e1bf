/*
 * Validates the position of a 3043 record. More than 30 occurrences fail, the preceding record
 * must be 3043, 3042, 3041 or 3040, and a following record must exist and be in the allowed list.
 * The first failing check returns a TransformError; null means the line is accepted.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3043Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "3043";//origComb
            string field = "<origComb>";

            //Verificar se esta linha nao esta em duplicidade
            if (ctx.CountLine(line) > 30)
                return new TransformError(ctx.ActualLine + 1, line, field, "", string.Format(InterpreterHelper.msgRepetLineNfe, line));

            //Verificar se a linha anterior é válida
            string validLinesPrevious = "3043;3042;3041;3040";
            if (validLinesPrevious.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, field, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(validLinesPrevious));

            //Verificar se a linha seguinte é válida
            string validLinesNext = "3000;3043;3090;3100;3101;3103;3105;3106;3110;3113;3116;3118;3120;3121;3123;3126;3130;3133;3136;3140;3143;3146;3150;3153;3160;3180;3195;3197;3200;3210;3220;3230;3231;3240;3250;3300;3310;3320;3330;3331;3400;3401;3450;3460;3466;3500;3600;3700;3710;3750;3800;3990;4000";
            if (validLinesNext.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, line, field, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(validLinesNext));

            return null;
        }
    }
}
