/*
 * Validates a 3127 record, which may appear at most once, must come directly after 3126, and must
 * be followed by 3128, 3000 or another code in the next list. The checks run as count, then
 * previous, then next. The first failure becomes a TransformError; null means the line is
 * accepted.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3127Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "3127";//ICMS90
            string field = "<ICMS90>";

            if (ctx.CountLine(line) > 1)
                return new TransformError(ctx.ActualLine + 1, line, field, "", string.Format(InterpreterHelper.msgRepetLineNfe, line));

            // Only 3126 is accepted before 3127; any other four-digit code gives -1 here.
            string validLinesPrevious = "3126";
            if (validLinesPrevious.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, field, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(validLinesPrevious));

            string validLinesNext = "3000;3128;3180;3195;3200;3210;3220;3230;3231;3240;3250;3300;3310;3320;3330;3331;3400;3401;3450;3460;3466;3500;3600;3700;3710;3750;3800;3990;4000";
            if (validLinesNext.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, line, field, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(validLinesNext));

            return null;
        }
    }
}
