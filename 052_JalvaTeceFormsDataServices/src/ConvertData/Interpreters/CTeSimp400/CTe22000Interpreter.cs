/*
 * Checks a 22000 line: its parent must have LineNumber 0, CountLine may not exceed 1 for it, and
 * the previous and next codes must come from fixed lists. linePrevious is reused to hold the text
 * appended to error messages. The first failure returns a TransformError; null accepts the line.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe22000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string tag = "22000";
            const string tagDescription = "<total>";
            string linePrevious = "00000";

            // Here linePrevious still holds "00000", which converts to 0 for the parent
            // comparison.
            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(linePrevious)))
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    string.Format(InterpreterHelper.msgMissingFather, linePrevious));

            if (ctx.CountLine(tag) > 1)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    string.Format(InterpreterHelper.msgRepetLineCte, tag));

            // 22000 is absent from this list, so it cannot directly follow itself.
            var previousLine = "21995;21990;21985;21950;21948;21949;21946;21942;21940;21900;21800;21700;21600;21500;21400;21300;21200;21100";
            // From this point linePrevious only supplies message text. A failed previous check
            // reports "21100", not the whole list.
            linePrevious = "21100";
            if (previousLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLinePrevious + linePrevious);

            // The allowed next codes are 23000, 24000, 50000 or 61000.
            var nextLine = "23000;24000;50000;61000";
            // A failed next check appends "24000" to the message.
            linePrevious = "24000";
            // There is no empty test here. An empty Next is found at index 0 and passes.
            if (nextLine.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLineNext + linePrevious);

            return null;
        }
    }
}
