/*
 * Checks a 50210 line: its parent must be 50000, and the previous and next codes must come from
 * the same lists that the 50200 check uses. There is no repeat count. The first failure returns a
 * TransformError; null accepts the line.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe50210Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string tag = "50210";
            const string tagDescription = "<dadosAdicCodigoBarra>";
            string linePrevious = "50000";

            // "50000" converts to 50000, which the parent node's LineNumber must equal.
            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(linePrevious)))
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    string.Format(InterpreterHelper.msgMissingFather, linePrevious));

            // 50200 and 50210 are both listed, so the two kinds of line may alternate or repeat in
            // any order.
            var previousLine = "50000;50100;50110;50150;50160;50200;50210";
            // linePrevious now serves only as message text, so a failure reports "50000" rather
            // than the list.
            linePrevious = "50000";
            if (previousLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLinePrevious + linePrevious);

            // 10000 and 61000 are also accepted as the following line.
            var nextLine = "10000;50200;50210;50240;50250;50260;50270;50271;50280;50290;50295;61000";
            // An empty Next is accepted, since IndexOf("") returns 0.
            if (nextLine.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLineOptionalNext);

            return null;
        }
    }
}
