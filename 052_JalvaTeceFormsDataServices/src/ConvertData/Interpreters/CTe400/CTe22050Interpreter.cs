/*
 * Validates a 22050 register, whose errors carry <cobr>. It needs a 15000 parent, a preceding line
 * from the long accepted list, and an optional next line from the listed set. Check returns null
 * when these hold, otherwise a TransformError for the first broken rule.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe22050Interpreter : AbstractInterpreter
    {
        public override TransformEngines.TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var registerId = "22050";
            var fatherTab = "<cobr>";

            //PAI
            var lineFather = "15000";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", string.Format(InterpreterHelper.msgMissingFather, lineFather));

            var linePrevious = "16000;16210;17200;17300;17310;18000;18050;18100;18110;18123;18126;19000;19100;19111;20000;20500;20510;22000";

            var fatherLines = "16000;17200;18000;19000;20000;20500";

            //ANT
            if (linePrevious.IndexOf(ctx.Previous) < 0)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLinePrevious + fatherLines);

            // Here 22052 and 22056 take the place of 22000. The lines checked by
            // CTe22052Interpreter and CTe22056Interpreter, both of which require 22050 as parent,
            // may therefore follow directly.
            var lineNext = "10000;22052;22056;22100;22200;22300;25500;26000;50000;61000";

            //PROX
            if (lineNext.IndexOf(ctx.Next) < 0)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLineOptionalNext);
            return null;
        }

    }
}
