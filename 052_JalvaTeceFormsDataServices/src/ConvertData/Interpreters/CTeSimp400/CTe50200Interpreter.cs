/*
 * Checks a 50200 line: its parent must be 50000, the previous and next codes must come from fixed
 * lists, and there is no repeat count. The first failure returns a TransformError; null accepts
 * the line.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe50200Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string tag = "50200";
            const string tagDescription = "<obsDadosAdic>";
            string linePrevious = "50000";

            // linePrevious starts as "50000", so the parent's LineNumber must be 50000.
            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(linePrevious)))
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    string.Format(InterpreterHelper.msgMissingFather, linePrevious));

            // Both 50200 and 50210 are listed, so these two lines may repeat and interleave.
            var previousLine = "50000;50100;50110;50150;50160;50200;50210";
            // A previous-line failure reports only "50000", since linePrevious now serves as
            // message text.
            linePrevious = "50000";
            if (previousLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLinePrevious + linePrevious);

            // 50200 and 50210 appear here too, and so do 50250 and 50260, which the 50150 and
            // 50160 lists lack.
            var nextLine = "10000;50200;50210;50240;50250;50260;50270;50271;50280;50290;50295;61000";
            // An empty Next is found at index 0 and passes.
            if (nextLine.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLineOptionalNext);

            return null;
        }
    }
}
