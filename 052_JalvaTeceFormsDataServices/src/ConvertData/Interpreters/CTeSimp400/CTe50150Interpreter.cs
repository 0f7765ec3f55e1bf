/*
 * Checks a 50150 line: its parent must be 50000, CountLine may not exceed 10 for it, the previous
 * line must be 50000, 50100, 50110 or 50150, and the next line must come from a fixed list. The
 * first failure returns a TransformError; null accepts the line.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe50150Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string tag = "50150";
            const string tagDescription = "<B2BDirectory>";
            string linePrevious = "50000";

            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(linePrevious)))
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    string.Format(InterpreterHelper.msgMissingFather, linePrevious));

            // Unlike the single-use lines, this limit is 10. With 11 lines counted, CountLine
            // returns 11 and the check fails.
            if (ctx.CountLine(tag) > 10)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    string.Format(InterpreterHelper.msgRepetLineCte, tag));

            // 50150 is listed, so a run of 50150 lines passes this check.
            var previousLine = "50000;50100;50110;50150";
            // linePrevious is now used only for message text, so a previous-line failure reports
            // just "50000".
            linePrevious = "50000";
            if (previousLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLinePrevious + linePrevious);

            // The next list also includes 50150, so runs of 50150 lines may continue.
            var nextLine = "10000;50150;50160;50200;50210;50240;50270;50271;50280;50290;50295;61000";
            // An empty Next is found at index 0 and passes.
            if (nextLine.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLineOptionalNext);

            return null;
        }
    }
}
