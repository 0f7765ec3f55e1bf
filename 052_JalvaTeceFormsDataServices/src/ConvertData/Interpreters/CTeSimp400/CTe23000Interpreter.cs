/*
 * Checks a 23000 line: its parent must have LineNumber 0, the previous line must be 23000 or
 * 22000, and the next line must be 23000, 24000, 50000 or 61000. There is no count check. The
 * first failure returns a TransformError; null accepts the line.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe23000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string tag = "23000";
            const string tagDescription = "<autXML>";
            const string linePrevious = "00000";

            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(linePrevious)))
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    string.Format(InterpreterHelper.msgMissingFather, linePrevious));

            // 23000 is listed, so several 23000 lines may follow one another after 22000.
            var previousLine = "23000;22000";
            if (previousLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLinePrevious + previousLine);

            // There is no empty test. An empty Next is found at index 0 and accepted.
            var nextLine = "23000;24000;50000;61000";
            // This failure uses the optional-next message and appends no code list.
            if (nextLine.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLineOptionalNext);

            return null;
        }
    }
}
