/*
 * Checks a 24000 line: its parent must have LineNumber 0, the previous line must be 23000 or
 * 22000, and the next line must be 50000 or 61000. The first failing check returns a
 * TransformError; null accepts the line.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe24000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string tag = "24000";
            const string tagDescription = "<infRespTec>";
            const string linePrevious = "00000";

            // "00000" converts to 0, so the parent's LineNumber must be 0.
            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(linePrevious)))
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    string.Format(InterpreterHelper.msgMissingFather, linePrevious));

            // 24000 is absent from the list, so two adjacent 24000 lines fail at the second.
            var previousLine = "23000;22000";
            if (previousLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLinePrevious + previousLine);

            // There is no empty test, so an empty Next passes because IndexOf("") returns 0.
            var nextLine = "50000;61000";
            // This failure reports the optional-next message without a code list.
            if (nextLine.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLineOptionalNext);

            return null;
        }
    }
}
