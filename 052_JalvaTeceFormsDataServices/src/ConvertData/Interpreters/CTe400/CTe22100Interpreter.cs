/*
 * Validates a 22100 register, whose errors carry <infCteSub>. It must have a 15000 parent and
 * follow one of the accepted earlier registers. Unlike most neighbours, it must be followed by a
 * register from lineNext. Check returns null on success or a TransformError for the first failed
 * rule.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe22100Interpreter : AbstractInterpreter
    {
        public override TransformEngines.TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string registerId = "22100";
            string fatherTab = "<infCteSub>";

            //PAI
            string lineFather = "15000";

            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", string.Format(InterpreterHelper.msgMissingFather, lineFather));

            string linePrevious = "16000;16210;17200;17300;17310;18000;18050;18100;18110;18123;18126;19000;19100;19111;20000;20500;20510;22000;22050;22052;22056";

            string fatherLines = "16000;17200;18000;19000;20000;20500";

            //ANT
            if (linePrevious.IndexOf(ctx.Previous) < 0)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLinePrevious + fatherLines);

            // An empty ctx.Next would give IndexOf 0 and pass, so the IsNullOrEmpty test below
            // makes a following line mandatory. The message then lists the allowed registers. The
            // 22000 to 22056 registers are absent, so none can come after 22100.
            string lineNext = "10000;22200;22300;25500;26000;50000;61000";

            //PROX
            if (lineNext.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLineNext+lineNext);

            return null;
        }

    }
}
