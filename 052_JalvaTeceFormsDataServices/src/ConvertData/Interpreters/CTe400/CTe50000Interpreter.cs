/*
 * Validates a 50000 register, whose errors carry <dadosAdic>. Check tests four rules in order: an
 * 11000 parent, a count limit, a preceding register from the list, and a required following child
 * register. It returns null when all pass, otherwise a TransformError for the first failure. The
 * child interpreters for 50100, 50150 and 50160 require this register as their parent.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe50000Interpreter : AbstractInterpreter
    {
        public override TransformEngines.TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var registerId = "50000";
            var fatherTab = "<dadosAdic>";

            //PAI
            var lineFather = "11000";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", string.Format(InterpreterHelper.msgMissingFather, lineFather));

            // ctx.CountLine is compared with 1, so a second 50000 gives a count of 2 and fails
            // with msgRepetLineCte.
            if (ctx.CountLine(registerId) > 1)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", string.Format(InterpreterHelper.msgRepetLineCte, registerId));

            var linePrevious = "16000;16210;17100;17200;17310;18000;18050;18100;18110;18123;18126;19000;19100;19110;19111;20000;20500;20510;22000;22050;22052;22056;22100,22200;22310;23000;25500;26000";

            var fatherLines = "16000;17100;17200;18000;19000;20000;20500;23000";

            //ANT
            if (linePrevious.IndexOf(ctx.Previous) < 0)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLinePrevious + fatherLines);

            // Only child registers from 50100 to 50295 may follow. IsNullOrEmpty runs first, so a
            // 50000 at the end of input, or one followed by 10000, fails.
            var lineNext = "50100;50150;50160;50200;50210;50240;50250;50260;50270;50271;50280;50290;50295";

            //PROX
            if (string.IsNullOrEmpty(ctx.Next) || lineNext.IndexOf(ctx.Next) < 0)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLineNext+ lineNext);

            return null;
        }

    }
}
