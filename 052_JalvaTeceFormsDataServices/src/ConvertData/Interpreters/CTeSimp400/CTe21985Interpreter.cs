/*
 * Checks a 21985 line: its parent must be 21910, the previous line must be 21940 to 21950, and the
 * next line must be 21990, 21995 or 22000. There is no CountLine check here. The first failure
 * returns a TransformError; null accepts the line.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe21985Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string tag = "21985";
            const string tagDescription = "<gTribCompraGov>";
            const string linePrevious = "21910";

            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(linePrevious)))
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    string.Format(InterpreterHelper.msgMissingFather, linePrevious));

            // 21985 is absent from this list, so two adjacent 21985 lines fail at the second one
            // even without a count check.
            var previousLine = "21940;21942;21946;21948;21949;21950";
            if (previousLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLinePrevious + previousLine);

            // For example, a following 21990 is found at index 0. A following 21985 gives -1 and
            // fails.
            var nextLine = "21990;21995;22000";
            // The IsNullOrEmpty test rejects an empty Next, which IndexOf alone would find at
            // index 0.
            if (nextLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLineNext + nextLine);

            return null;
        }
    }
}
