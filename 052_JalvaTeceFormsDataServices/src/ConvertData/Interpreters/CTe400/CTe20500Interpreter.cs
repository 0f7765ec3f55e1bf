/*
 * Validates the placement of a 20500 register, whose errors carry <multimodal>. Its parent and its
 * preceding line must be 15900, and the next line must come from the listed set. Check returns
 * null on success, or a TransformError naming the first failed rule in the order parent, previous,
 * next.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe20500Interpreter : AbstractInterpreter
    {
        public override TransformEngines.TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var registerId = "20500";
            var fatherTab = "<multimodal>";

            //PAI
            var lineFather = "15900";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", string.Format(InterpreterHelper.msgMissingFather, lineFather));

            var linePrevious = "15900";

            //ANT
            if (linePrevious.IndexOf(ctx.Previous) < 0)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLinePrevious + linePrevious);

            // Unlike the 20000 list, this one admits 20510. CTe20510Interpreter requires 20500 as
            // both parent and previous line, so its <seg> line can follow here directly.
            var lineNext = "10000;20510;22000;22050;22100;22200;22300;25500;26000;50000;61000";

            //PROX
            if (lineNext.IndexOf(ctx.Next) < 0)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLineOptionalNext);

            return null;
        }

    }
}
