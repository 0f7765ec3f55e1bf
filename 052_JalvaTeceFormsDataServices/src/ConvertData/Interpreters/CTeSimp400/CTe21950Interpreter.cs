/*
 * Checks a 21950 line: its parent node must be 21910, CountLine may not report more than one
 * 21950, the previous line must be one of the listed codes, and the next line must be 21985,
 * 21990, 21995 or 22000. The first failure is returned as a TransformError; null means the line
 * fits.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe21950Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string tag = "21950";
            const string tagDescription = "<gTribRegular>";
            const string linePrevious = "21910";

            // Convert.ToInt32("21910") yields 21910. The parent here is 21910, not the 21940 that
            // the 21942–21949 lines require.
            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(linePrevious)))
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    string.Format(InterpreterHelper.msgMissingFather, linePrevious));

            if (ctx.CountLine(tag) > 1)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    string.Format(InterpreterHelper.msgRepetLineCte, tag));

            // Besides the 21940 group, this list also accepts 22000 as the line directly before.
            var previousLine = "21948;21949;21946;21942;21940;22000";
            if (previousLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLinePrevious + previousLine);

            // An empty Next passes IndexOf at index 0 and is caught by the IsNullOrEmpty test
            // instead.
            var nextLine = "21985;21990;21995;22000";
            if (nextLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLineNext + nextLine);

            return null;
        }
    }
}
