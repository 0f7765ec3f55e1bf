/*
 * Checks a 50110 line by its neighbours alone: the line before must be 50100, and the line after
 * must be one of the listed codes. The first failure returns a TransformError; null accepts the
 * line.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe50110Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string tag = "50110";
            const string tagDescription = "<B2BFileType>";
            const string linePrevious = "50100";

            // There is no parent check here. ctx.Previous must be found inside "50100"; the full
            // code "50100" is at index 0.
            if (linePrevious.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLinePrevious + linePrevious);

            // 50110 is absent, so two adjacent 50110 lines fail at the first one's next check.
            var nextLine = "10000;50100;50150;50160;50200;50210;50240;50270;50271;50280;50290;50295;61000";
            // An empty Next is found at index 0 and accepted.
            if (nextLine.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    InterpreterHelper.msgFailedLineOptionalNext);

            return null;
        }
    }
}
