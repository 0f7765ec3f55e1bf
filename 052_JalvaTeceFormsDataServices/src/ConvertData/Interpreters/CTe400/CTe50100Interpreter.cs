/*
 * Validates a 50100 register, whose errors carry <B2B>. It must sit under a 50000 parent, follow
 * 50000, 50100 or 50110, and be followed, if anything follows, by a listed register. Check returns
 * null on success or a TransformError for the first failed rule.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe50100Interpreter : AbstractInterpreter
    {
        public override TransformEngines.TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            // lineType serves twice: first as the accepted-previous list, then, reassigned below,
            // as the accepted-next list.
            var lineType = "50000;50100;50110";

            var registerId = "50100";
            var fatherTab = "<B2B>";

            //PAI
            var lineFather = "50000";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", string.Format(InterpreterHelper.msgMissingFather, lineFather));


            //ANT
            if (lineType.IndexOf(ctx.Previous) < 0)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLinePrevious + lineType);


            // 50100 and 50110 appear in both lists, so sequences such as 50100, 50110, 50100 pass.
            lineType = "10000;50100;50110;50150;50160;50200;50210;50240;50250;50260;50270;50271;50280;50290;50295;61000";

            //PROX
            if (lineType.IndexOf(ctx.Next) < 0)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLineOptionalNext);

            return null;
        }

    }
}
