/*
 * Validates a 22000 register, whose errors carry <veicNovos>. It must hang under a 15000 parent
 * and follow one of many earlier registers. The next line is optional, but if present it must come
 * from the listed set. Check returns null on success or a TransformError for the first failed
 * rule.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe22000Interpreter : AbstractInterpreter
    {
        public override TransformEngines.TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var registerId = "22000";
            var fatherTab = "<veicNovos>";

            //PAI
            var lineFather = "15000";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", string.Format(InterpreterHelper.msgMissingFather, lineFather));

            // 22000 appears in this list and in lineNext, so several 22000 lines may run one after
            // another.
            var linePrevious = "16000;16210;17200;17300;17310;18000;18050;18100;18110;18123;18126;19000;19100;19111;20000;20500;20510;22000";

            // Only this shorter list is named in the error message, while the test below accepts
            // the longer linePrevious list.
            var fatherLines = "16000;17200;18000;19000;20000;20500";

            //ANT
            if (linePrevious.IndexOf(ctx.Previous) < 0)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLinePrevious + fatherLines);

            var lineNext = "10000;22000;22050;22100;22200;22300;25500;26000;50000;61000";

            //PROX
            if (lineNext.IndexOf(ctx.Next) < 0)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLineOptionalNext);

            return null;
        }

    }
}
