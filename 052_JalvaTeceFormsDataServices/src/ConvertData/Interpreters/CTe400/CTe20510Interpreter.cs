/*
 * Validates a 20510 register, whose errors carry <seg>. It checks that the register sits under a
 * 20500 parent, directly after that 20500, and is followed by 10000 or one of the listed later
 * registers. Check returns null when all checks pass, otherwise a TransformError for the first one
 * that fails.
 */
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe20510Interpreter : AbstractInterpreter
    {
        public override TransformEngines.TransformError Check(TransformEngines.TxtToXml.AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var registerId = "20510";
            var fatherTab = "<seg>";

            //PAI
            var lineFather = "20500";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", string.Format(InterpreterHelper.msgMissingFather, lineFather));

            // Only 20500 may come before this line. A second 20510 in a row therefore fails,
            // because "20500".IndexOf("20510") is negative, and 20500's own next list is what
            // allows the first one.
            var linePrevious = "20500";

            //ANT
            if (linePrevious.IndexOf(ctx.Previous) < 0)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLinePrevious + linePrevious);

            var lineNext = "10000;22000;22050;22100;22200;22300;25500;26000;50000;61000";

            //PROX
            if (lineNext.IndexOf(ctx.Next) < 0)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLineOptionalNext);

            return null;
        }

    }
}
