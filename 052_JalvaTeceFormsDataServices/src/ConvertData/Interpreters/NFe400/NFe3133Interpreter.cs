/*
 * Validates a 3133 record. It may occur only once, the record before must be in the previous list,
 * and a record after must exist and be 3000 or one of the listed codes from 3180 on. The first
 * failure, in that order, is returned as a TransformError; null means accepted.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3133Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "3133";//ICMSST
            string field = "<ICMSST>";

            // The count test comes first, so a repeated 3133 is reported as a repetition even when
            // its neighbours are valid.
            if (ctx.CountLine(line) > 1)
                return new TransformError(ctx.ActualLine + 1, line, field, "", string.Format(InterpreterHelper.msgRepetLineNfe, line));

            string validLinesPrevious = "3090;3050;3043;3042;3041;3040;3030;3020;3010;3008;3007;3005;3002;3000";
            if (validLinesPrevious.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, field, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(validLinesPrevious));

            string validLinesNext = "3000;3180;3195;3200;3210;3220;3230;3231;3240;3250;3300;3310;3320;3330;3331;3400;3401;3450;3460;3466;3500;3600;3700;3710;3750;3800;3990;4000";
            // The next list excludes 3090 through 3153, so no other record from that range may
            // directly follow 3133.
            if (validLinesNext.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, line, field, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(validLinesNext));

            return null;
        }
    }
}
