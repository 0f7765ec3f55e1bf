/*
 * Checks the placement of a 3101 record. The line before must be in the previous list or be
 * another 3101, and a line after must exist and be 3000 or one of the listed codes from 3180 on.
 * The first failed check yields a TransformError; passing both checks returns null.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3101Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            //<ICMS02>
            string line = "3101";//ICMS02
            string field = "<ICMS02>";

            string validLinesPrevious = "3090;3050;3043;3042;3041;3040;3030;3020;3010;3008;3007;3005;3002;3000";
            // 3101 is not in the list, so the Equals clause is the only thing that admits a 3101
            // directly before another 3101.
            if (validLinesPrevious.IndexOf(ctx.Previous) < 0 && !ctx.Previous.Equals(line))
                return new TransformError(ctx.ActualLine + 1, line, field, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(validLinesPrevious));

            string validLinesNext = "3000;3180;3195;3200;3210;3220;3230;3231;3240;3250;3300;3310;3320;3330;3331;3400;3401;3450;3460;3466;3500;3600;3700;3710;3750;3800;3990;4000";
            if (validLinesNext.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, line, field, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(validLinesNext));

            return null;
        }
    }
}
