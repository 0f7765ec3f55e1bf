/*
 * Checks a 50000 line: its parent must have LineNumber 0, CountLine may not exceed 1 for it, the
 * previous line must be 30000, 24000, 23000 or 22000, and the next line must be one of the 501xx
 * and 502xx codes. linePrevious is reassigned to hold each message's list. The first failure
 * returns a TransformError; null accepts the line.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe50000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string tag = "50000";
            const string tagDescription = "<dadosAdic>";
            string linePrevious = "00000";

            // At this point linePrevious is "00000", which converts to 0 for the parent
            // comparison.
            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(linePrevious)))
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    string.Format(InterpreterHelper.msgMissingFather, linePrevious));

            if (ctx.CountLine(tag) > 1)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    string.Format(InterpreterHelper.msgRepetLineCte, tag));

            var previousLine = "30000;24000;23000;22000";
            // From here on linePrevious only carries message text, so this copy matches the
            // previous-code list.
            linePrevious = "30000;24000;23000;22000";
            if (previousLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLinePrevious + linePrevious);

            // 61000 is not here, unlike in the lists of the 501xx and 502xx checks. At least one
            // 501xx or 502xx line must therefore follow 50000.
            var nextLine = "50100;50150;50160;50200;50210;50240;50250;50260;50270;50271;50280;50290;50295";
            linePrevious = "50100;50150;50160;50200;50210;50240;50250;50260;50270;50271;50280;50290;50295";
            // The empty test is needed because IndexOf("") returns 0.
            if (nextLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLineNext + linePrevious);

            return null;
        }
    }
}
