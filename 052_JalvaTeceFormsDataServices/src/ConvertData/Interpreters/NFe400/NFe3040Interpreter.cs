/*
 * Checks a 3040 line (the <comb> node). The previous code must appear in 3008;3007;3005;3002;3000.
 * The next code must be in a list that adds 3041, 3042 and 3043 to the codes allowed after the
 * other product-detail registers.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3040Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string registerLayout = "3040";
            string currentNodeName = "<comb>";
            string proxLinha = "3008;3007;3005;3002;3000";
            // There is no equality exception here, so Previous = "3040" gives IndexOf -1 and a
            // 3040 directly after another 3040 is rejected.
            if (proxLinha.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registerLayout, currentNodeName, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(proxLinha));
            }
            // 3040 is not in the next-code list either, while 3041 to 3043 are, so those lines may
            // follow a <comb> line.
            proxLinha = "3000;3041;3042;3043;3090;3100;3101;3103;3105;3106;3110;3113;3116;3118;3120;3121;3123;3126;3130;3133;3136;3140;3143;3146;3150;3153;3160;3180;3195;3197;3200;3210;3220;3230;3231;3240;3250;3300;3310;3320;3330;3331;3400;3401;3450;3460;3466;3500;3600;3700;3710;3750;3800;3990;4000";
            if (proxLinha.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, registerLayout, currentNodeName, "", InterpreterHelper.msgFailedLineNext +InterpreterHelper.GetFirstFourFields(proxLinha));
            }

            return null;
        }
    }
}
