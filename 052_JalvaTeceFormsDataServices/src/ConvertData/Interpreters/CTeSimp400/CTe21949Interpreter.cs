/*
 * Checks where a 21949 line may sit: its parent must be 21940, CountLine may not exceed 1 for it,
 * the previous line must be 21940 or one of the siblings 21942, 21946 and 21948, and the next line
 * must be one of the listed codes. The first failing check returns a TransformError; null accepts
 * the line.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe21949Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string tag = "21949";
            const string tagDescription = "<gALCZFMCBS>";
            const string linePrevious = "21940";

            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(linePrevious)))
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    string.Format(InterpreterHelper.msgMissingFather, linePrevious));

            if (ctx.CountLine(tag) > 1)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    string.Format(InterpreterHelper.msgRepetLineCte, tag));

            // For example, 21940, 21948, 21949 passes because "21948" is found in this list. With
            // 21946 directly before, the line also passes.
            var previousLine = "21940;21942;21946;21948";
            if (previousLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLinePrevious + previousLine);

            // The siblings 21942 to 21949 are absent, so none of them may directly follow 21949.
            var nextLine = "21950;21985;21990;21995;22000";
            // An empty Next would be found at index 0, so it is rejected separately.
            if (nextLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLineNext + nextLine);

            return null;
        }
    }
}
