/*
 * Validates where a 3042 record may sit in the input. It fails when 3042 appears more than once,
 * when the record before it is not 3041 or 3040, or when the record after it is missing or not in
 * the allowed list. The checks run in that order, and the first failure is returned as a
 * TransformError; null means the line passed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3042Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "3042";//encerrante
            string field = "<encerrante>";

            //Verificar se esta linha nao esta em duplicidade
            if (ctx.CountLine(line) > 1)
                return new TransformError(ctx.ActualLine + 1, line, field, "", string.Format(InterpreterHelper.msgRepetLineNfe, line));

            //Verificar se a linha anterior é válida
            string validLinesPrevious = "3041;3040";
            // IndexOf searches the semicolon-joined text, so a Previous of "3040" is found at
            // index 5 and passes, while "3043" gives -1 and fails.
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
