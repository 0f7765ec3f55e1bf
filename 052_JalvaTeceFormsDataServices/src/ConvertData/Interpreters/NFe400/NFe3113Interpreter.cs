/*
 * Validates a 3113 record's neighbours. The preceding record must appear in the previous list, and
 * a following record must exist and be 3000 or a listed code from 3180 onward. The first failed
 * check becomes a TransformError; null means the line is accepted.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3113Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            //<ICMS40>
            string line = "3113";//ICMS40
            string field = "<ICMS40>";

            string validLinesPrevious = "3090;3050;3043;3042;3041;3040;3030;3020;3010;3008;3007;3005;3002;3000";
            // A failed previous check returns before the next record is examined, so each call
            // reports at most one error.
            if (validLinesPrevious.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, field, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(validLinesPrevious));

            string validLinesNext = "3000;3180;3195;3200;3210;3220;3230;3231;3240;3250;3300;3310;3320;3330;3331;3400;3401;3450;3460;3466;3500;3600;3700;3710;3750;3800;3990;4000";
            if (validLinesNext.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, line, field, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(validLinesNext));

            return null;
        }
    }
}
