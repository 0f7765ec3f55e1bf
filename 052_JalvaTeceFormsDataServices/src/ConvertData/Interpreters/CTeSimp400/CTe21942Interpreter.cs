using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe21942Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string tag = "21942";
            const string tagDescription = "<gDif>";
            const string linePrevious = "21940";

            // Convert.ToInt32("21940") gives 21940, which the parent's LineNumber must equal. A
            // missing parent fails the same way.
            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(linePrevious)))
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    string.Format(InterpreterHelper.msgMissingFather, linePrevious));

            if (ctx.CountLine(tag) > 1)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    string.Format(InterpreterHelper.msgRepetLineCte, tag));

            var previousLine = linePrevious;
            // IndexOf looks for ctx.Previous as a substring of the code list. "21940" is found at
            // index 0 and passes, while an absent code gives -1.
            if (previousLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLinePrevious + previousLine);

            var nextLine = "21946;21948;21949;21950;21985;21990;21995;22000";
            // The empty test is needed because IndexOf("") returns 0, so an empty next line would
            // otherwise pass.
            if (nextLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLineNext + nextLine);

            return null;
        }
    }
}
