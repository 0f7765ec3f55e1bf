/*
 * Checks a 50160 line: its parent must be 50000, CountLine may not exceed 10 for it, the previous
 * line must be 50000, 50100, 50110, 50150 or 50160, and the next line must come from a fixed list.
 * The first failing check returns a TransformError; null accepts the line.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe50160Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string tag = "50160";
            const string tagDescription = "<B2BPDFDirectory>";
            string linePrevious = "50000";

            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(linePrevious)))
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    string.Format(InterpreterHelper.msgMissingFather, linePrevious));

            // Up to ten 50160 lines are allowed. When CountLine returns 11, the line fails with
            // the repeat message.
            if (ctx.CountLine(tag) > 10)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    string.Format(InterpreterHelper.msgRepetLineCte, tag));

            // 50160 is listed, so consecutive 50160 lines pass. A 50160 may also follow a 50150
            // run.
            var previousLine = "50000;50100;50110;50150;50160";
            // From here linePrevious only feeds message text, so a failure reports "50000".
            linePrevious = "50000";
            if (previousLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLinePrevious + linePrevious);

            // 50150 is absent, so a 50150 line may not come after a 50160.
            var nextLine = "10000;50160;50200;50210;50240;50270;50271;50280;50290;50295;61000";
            // An empty Next passes because IndexOf("") returns 0.
            if (nextLine.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLineOptionalNext);

            return null;
        }
    }
}
