/*
 * Validates a 3128 record. It may occur at most once, the line before must be 3127 or 3126, and a
 * line after must exist and be 3000 or a listed code from 3180 onward. The first failed check
 * becomes a TransformError; null means the line is accepted.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3128Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "3128";//ICMS90
            string field = "<ICMS90>";

            if (ctx.CountLine(line) > 1)
                return new TransformError(ctx.ActualLine + 1, line, field, "", string.Format(InterpreterHelper.msgRepetLineNfe, line));

            // Accepting 3126 as well as 3127 lets 3128 appear whether or not a 3127 comes before
            // it.
            string validLinesPrevious = "3127;3126";
            if (validLinesPrevious.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, field, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(validLinesPrevious));

            // Neither 3127 nor 3128 is in this list, so neither of them can follow 3128.
            string validLinesNext = "3000;3180;3195;3200;3210;3220;3230;3231;3240;3250;3300;3310;3320;3330;3331;3400;3401;3450;3460;3466;3500;3600;3700;3710;3750;3800;3990;4000";
            if (validLinesNext.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, line, field, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(validLinesNext));

            return null;
        }
    }
}
