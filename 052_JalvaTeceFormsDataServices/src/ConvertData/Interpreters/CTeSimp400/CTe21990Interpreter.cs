/*
 * Checks a 21990 line: its parent must be 21900, the previous line must be 21900 or a code from
 * 21940 to 21985, and the next must be 21995 or 22000. There is no repeat count. The first failing
 * check returns a TransformError; null means accepted.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe21990Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string tag = "21990";
            const string tagDescription = "<gEstornoCred>";
            const string linePrevious = "21900";

            // Convert.ToInt32("21900") gives 21900, which the parent's LineNumber must match.
            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(linePrevious)))
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    string.Format(InterpreterHelper.msgMissingFather, linePrevious));

            // 21900 itself is accepted as previous, so 21990 may directly follow its parent line.
            var previousLine = "21900;21940;21942;21946;21948;21949;21950;21985";
            if (previousLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLinePrevious + previousLine);

            // 21990 is not listed, so a 21990 line cannot be followed by another one.
            var nextLine = "21995;22000";
            // An empty Next is rejected here, since IndexOf("") returns 0.
            if (nextLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLineNext + nextLine);

            return null;
        }
    }
}
