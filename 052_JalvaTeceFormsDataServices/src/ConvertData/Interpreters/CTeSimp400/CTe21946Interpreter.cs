/*
 * Checks where a 21946 line may sit: its parent node must be 21940, CountLine may not exceed 1 for
 * it, and the previous and next codes must come from fixed lists. The first failing check returns
 * a TransformError; null means the line is accepted.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe21946Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string tag = "21946";
            const string tagDescription = "<gDevTrib>";
            const string linePrevious = "21940";

            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(linePrevious)))
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    string.Format(InterpreterHelper.msgMissingFather, linePrevious));

            if (ctx.CountLine(tag) > 1)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    string.Format(InterpreterHelper.msgRepetLineCte, tag));

            // The optional 21942 may sit between, so both 21940, 21946 and 21940, 21942, 21946
            // pass. "21942" is found at index 0 and "21940" at index 6.
            var previousLine = "21942;21940";
            if (previousLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLinePrevious + previousLine);

            // 21946 is not in this list. A second 21946 directly after this one therefore also
            // fails here, not only in the CountLine check.
            var nextLine = "21948;21949;21950;21985;21990;21995;22000";
            // IndexOf("") returns 0, so this empty test is what rejects an empty next line.
            if (nextLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLineNext + nextLine);

            return null;
        }
    }
}
