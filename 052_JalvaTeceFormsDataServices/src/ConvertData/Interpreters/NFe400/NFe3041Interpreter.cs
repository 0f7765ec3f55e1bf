/*
 * Checks a 3041 line (the <CIDE> node) in three steps that each return at the first failure. First
 * comes a repetition test through ctx.CountLine, then a previous-line test that accepts only 3040,
 * then a next-line test against a list of allowed codes.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3041Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string registerLayout = "3041";
            string currentNodeName = "<CIDE>";
            // Any count above 1 for this code is an error. The message is msgRepetLineNfe
            // formatted with "3041" as its argument.
            if (ctx.CountLine(registerLayout) > 1) //Repetição
            {
                return new TransformError(ctx.ActualLine + 1, registerLayout, currentNodeName, "", string.Format(InterpreterHelper.msgRepetLineNfe, registerLayout));
            }

            string proxLinha = "3040";
            // Only the 3040 line is accepted before this one, so a 3041 cannot come after 3042 or
            // 3043.
            if (proxLinha.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registerLayout, currentNodeName, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(proxLinha));
            }
            // 3041 is absent from this list, which agrees with the count test above: a second 3041
            // cannot directly follow the first.
            proxLinha = "3000;3042;3043;3090;3100;3101;3103;3105;3106;3110;3113;3116;3118;3120;3121;3123;3126;3130;3133;3136;3140;3143;3146;3150;3153;3160;3180;3195;3197;3200;3210;3220;3230;3231;3240;3250;3300;3310;3320;3330;3331;3400;3401;3450;3460;3466;3500;3600;3700;3710;3750;3800;3990;4000";
            if (proxLinha.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, registerLayout, currentNodeName, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(proxLinha));
            }

            return null;
        }
    }
}
