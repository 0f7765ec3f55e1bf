/*
 * Validates a 50160 register, whose errors carry <B2BPDFDirectory>. Check requires a 50000 parent,
 * caps how many 50160 lines appear, and requires an accepted previous register. An optional next
 * line must come from lineNext. It returns null when all pass, otherwise a TransformError for the
 * first failure.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe50160Interpreter : AbstractInterpreter
    {
        public override TransformEngines.TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var registerId = "50160";
            var fatherTab = "<B2BPDFDirectory>";

            //PAI
            var lineFather = "50000";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", string.Format(InterpreterHelper.msgMissingFather, lineFather));

            // As with 50150, the limit is ten; an eleventh 50160 gives a count of 11 and fails
            // with msgRepetLineCte.
            if (ctx.CountLine(registerId) > 10)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", string.Format(InterpreterHelper.msgRepetLineCte, registerId));

            var linePrevious = "50000;50100;50110;50150;50160";

            var fatherLines = "50000";

            //ANT
            if (linePrevious.IndexOf(ctx.Previous) < 0)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLinePrevious + fatherLines);

            // 50150 is absent here but accepted before 50160, so every 50150 line must come before
            // the first 50160.
            var lineNext = "10000;50160;50200;50210;50240;50270;50271;50280;50290;50295;61000";

            //PROX
            if (lineNext.IndexOf(ctx.Next) < 0)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLineOptionalNext);

            return null;
        }

    }
}
