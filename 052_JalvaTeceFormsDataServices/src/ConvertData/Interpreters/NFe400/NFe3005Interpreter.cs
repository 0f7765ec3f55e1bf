/*
 * Checks a 3005 line (the <detExport> node) with two list tests and no helper call. The previous
 * line's code must appear in 3007;3005;3002;3000, and the next line's code must appear in a longer
 * list that again contains 3005, 3007, 3990 and 4000.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3005Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string registerLayout = "3005";
            string currentNodeName = "<detExport>";
            string proxLinha = "3007;3005;3002;3000";
            // The test has no empty-string guard, so an empty ctx.Previous gives IndexOf 0 and
            // passes.
            if (proxLinha.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registerLayout, currentNodeName, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(proxLinha));
            }
            // proxLinha is reused for the allowed next codes once the previous-line test has
            // passed.
            proxLinha = "3000;3005;3007;3008;3010;3020;3030;3040;3050;3090;3100;3101;3103;3105;3106;3110;3113;3116;3118;3120;3121;3123;3126;3130;3133;3136;3140;3143;3146;3150;3153;3160;3180;3195;3197;3200;3210;3220;3230;3231;3240;3250;3300;3310;3320;3330;3331;3400;3401;3450;3460;3466;3500;3600;3700;3710;3750;3800;3990;4000";
            if (proxLinha.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, "3005", "<detExport>", "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(proxLinha));
            }

            return null;
        }
    }
}
