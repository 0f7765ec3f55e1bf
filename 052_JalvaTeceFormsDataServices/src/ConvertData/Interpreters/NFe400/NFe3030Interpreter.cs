/*
 * Checks a 3030 line (the <arma> node). VerifyPreviousForValidRepetition is given
 * 3000;3002;3005;3007;3008, then 3000, then 3030 twice, and any error it returns is passed back
 * unchanged. The next line must then match a list that includes 3030 itself, so several <arma>
 * lines can follow one another.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3030Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string registerLayout = "3030";
            string currentNodeName = "<arma>";
            TransformError errorNext = InterpreterHelper.VerifyPreviousForValidRepetition(ctx, registerLayout, currentNodeName, "3000;3002;3005;3007;3008", "3000", "3030", "3030");
            if (errorNext != null)
            {
                return errorNext;
            }
            string proxLinha = "3000;3030;3090;3100;3101;3103;3105;3106;3110;3113;3116;3118;3120;3121;3123;3126;3130;3133;3136;3140;3143;3146;3150;3153;3160;3180;3195;3197;3200;3210;3220;3230;3231;3240;3250;3300;3310;3320;3330;3331;3400;3401;3450;3460;3466;3500;3600;3700;3710;3750;3800;3990;4000";
            // Plain substring search over the list; an empty Next is rejected only by the
            // IsNullOrEmpty test.
            if (proxLinha.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, registerLayout, currentNodeName, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(proxLinha));
            }

            return null;
        }
    }
}
