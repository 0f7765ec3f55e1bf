/*
 * Validates a 22310 register, whose errors carry <infCTeMultimodal>. It must sit under a 22300
 * parent, follow 22300 or another 22310, and be followed, if anything follows, by a listed
 * register. Check returns null on success or a TransformError for the first failed rule.
 */
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe22310Interpreter : AbstractInterpreter
    {
        public override TransformEngines.TransformError Check(TransformEngines.TxtToXml.AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var registerId = "22310";
            var fatherTab = "<infCTeMultimodal>";

            //PAI
            var lineFather = "22300";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", string.Format(InterpreterHelper.msgMissingFather, lineFather));

            // 22310 appears here and in lineNext, so a run of 22310 lines may follow one 22300,
            // the register that CTe22300Interpreter requires next.
            var linePrevious = "22300;22310";

            //ANT
            if (linePrevious.IndexOf(ctx.Previous) < 0)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLinePrevious + linePrevious);

            var lineNext = "10000;22310;25500;26000;50000;61000";

            //PROX
            if (lineNext.IndexOf(ctx.Next) < 0)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLineOptionalNext);

            return null;
        }

    }
}
