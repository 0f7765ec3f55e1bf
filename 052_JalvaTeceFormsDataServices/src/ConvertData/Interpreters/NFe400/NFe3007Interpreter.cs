/*
 * Checks a 3007 line (the <exportInd> node). The helper is given 3005 for its first two code lists
 * and 3010 for the last two. ctx.Next must then match an allowed-next list that has the same codes
 * as the one NFe3005Interpreter uses, minus 3007.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3007Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            TransformError errorNext = InterpreterHelper.VerifyPreviousForValidRepetition(ctx, "3007", "<exportInd>", "3005", "3005", "3010", "3010");
            if (errorNext != null)
            {
                return errorNext;
            }
            string proxLinha = "3000;3005;3008;3010;3020;3030;3040;3050;3090;3100;3101;3103;3105;3106;3110;3113;3116;3118;3120;3121;3123;3126;3130;3133;3136;3140;3143;3146;3150;3153;3160;3180;3195;3197;3200;3210;3220;3230;3231;3240;3250;3300;3310;3320;3330;3331;3400;3401;3450;3460;3466;3500;3600;3700;3710;3750;3800;3990;4000";
            // 3007 is missing from this list, so for example Next = "3007" fails here and a 3007
            // line cannot directly follow another.
            if (proxLinha.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, "3007", "<exportInd>", "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(proxLinha));
            }
            return null;
        }
    }
}
