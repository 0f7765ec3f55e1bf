/*
 * Validates a 50150 register, whose errors carry <B2BDirectory>. Check requires a 50000 parent,
 * caps how many 50150 lines appear, and requires an accepted previous register. An optional next
 * line must come from lineNext. It returns null when all pass, otherwise a TransformError for the
 * first failure.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe50150Interpreter : AbstractInterpreter
    {
        public override TransformEngines.TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {

            var registerId = "50150";
            var fatherTab = "<B2BDirectory>";

            //PAI
            var lineFather = "50000";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", string.Format(InterpreterHelper.msgMissingFather, lineFather));

            // Up to ten 50150 lines are allowed; an eleventh makes CountLine return 11, which is
            // greater than 10 and fails.
            if (ctx.CountLine(registerId) > 10)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", string.Format(InterpreterHelper.msgRepetLineCte, registerId));

            var linePrevious = "50000;50100;50110;50150";

            var fatherLines = "50000";

            //ANT
            if (linePrevious.IndexOf(ctx.Previous) < 0)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLinePrevious + fatherLines);

            // 50100 and 50110 are not in this list, so once a 50150 appears no B2B or B2BFileType
            // line can follow it.
            var lineNext = "10000;50150;50160;50200;50210;50240;50270;50271;50280;50290;50295;61000";

            //PROX
            if (lineNext.IndexOf(ctx.Next) < 0)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLineOptionalNext);


            return null;
        }

    }
}
