/*
 * Checks where a 21948 line may sit: its parent must be 21940, CountLine may not exceed 1 for it,
 * and the previous line must be 21940 or one of the siblings 21942 and 21946. The next line must
 * come from the listed codes. The first failed check is returned as a TransformError, and null
 * means success.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe21948Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string tag = "21948";
            const string tagDescription = "<gRed>";
            const string linePrevious = "21940";

            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(linePrevious)))
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    string.Format(InterpreterHelper.msgMissingFather, linePrevious));

            if (ctx.CountLine(tag) > 1)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    string.Format(InterpreterHelper.msgRepetLineCte, tag));

            // Any of the earlier codes under 21940 may come directly before 21948, because 21942
            // and 21946 can each be left out.
            var previousLine = "21946;21942;21940";
            if (previousLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLinePrevious + previousLine);

            // 21942, 21946 and 21948 are absent, so none of these codes may directly follow a
            // 21948 line.
            var nextLine = "21949;21950;21985;21990;21995;22000";
            // The empty test is needed because IndexOf finds an empty string at index 0.
            if (nextLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLineNext + nextLine);

            return null;
        }
    }
}
