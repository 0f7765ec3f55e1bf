/*
 * Validates a 22300 register, whose errors carry <infServVinc>. It needs a 15000 parent and an
 * accepted preceding register, and it must be followed by 22310. Check returns null on success or
 * a TransformError for the first failed rule.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe22300Interpreter : AbstractInterpreter
    {
        public override TransformEngines.TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var registerId = "22300";
            var fatherTab = "<infServVinc>";

            //PAI
            var lineFather = "15000";

            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", string.Format(InterpreterHelper.msgMissingFather, lineFather));

            var linePrevious = "16000;16210;17200;17300;17310;18000;18050;18100;18110;18123;18126;19000;19100;19111;20000;20500;20510;22000;22050;22052;22056;22100;22200";

            var fatherLines = "16000;17200;18000;19000;20000;20500";

            //ANT
            if (linePrevious.IndexOf(ctx.Previous) < 0)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLinePrevious + fatherLines);


            // 22310 is the only allowed next line. IsNullOrEmpty is tested first, so a null or
            // empty Next fails before IndexOf runs, and a 22300 with nothing after it is rejected.
            var lineNext = "22310";

            //PROX
            if (string.IsNullOrEmpty(ctx.Next) || lineNext.IndexOf(ctx.Next) < 0)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLineOptionalNext);

            return null;
        }

    }
}
