/*
 * Checks a 21995 line: its parent node must have LineNumber 0, the previous line must come from a
 * long list of codes, and the next must be 21995 or 22000. There is no CountLine check. The first
 * failure returns a TransformError; null accepts the line.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe21995Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string tag = "21995";
            const string tagDescription = "<pgto>";
            const string linePrevious = "00000";

            // Convert.ToInt32("00000") gives 0, so the parent's LineNumber must be 0.
            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(linePrevious)))
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    string.Format(InterpreterHelper.msgMissingFather, linePrevious));

            // 21995 appears in this list, so consecutive 21995 lines pass this check.
            var previousLine = "21200;21200;21300;21400;21500;21600;21700;21800;21900;21940;21942;21946;21948;21949;21950;21985;21990;21995";
            if (previousLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLinePrevious + previousLine);

            // Because 21995 may also follow itself, a run of 21995 lines ends only when 22000
            // comes next.
            var nextLine = "21995;22000";
            // IndexOf("") returns 0, so the IsNullOrEmpty test is what rejects an empty next line.
            if (nextLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLineNext + nextLine);

            return null;
        }
    }
}
