/*
 * Checks a 50100 line: its parent must be 50000, the previous line must be 50000, 50100 or 50110,
 * and the next line must come from a fixed list. The first failure returns a TransformError; null
 * accepts the line.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe50100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            // The const named tag holds the allowed previous codes. The const named line holds the
            // code reported in every error.
            const string tag = "50000;50100;50110";
            const string line = "50100";
            const string tagDescription = "<B2B>";
            const string linePrevious = "50000";

            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(linePrevious)))
                return new TransformError(ctx.ActualLine + 1, line, tagDescription, "",
                    string.Format(InterpreterHelper.msgMissingFather, linePrevious));

            // With 50100 in this list, consecutive 50100 lines are accepted, as is a 50100 right
            // after a 50110.
            if (tag.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tagDescription, "",
                    InterpreterHelper.msgFailedLinePrevious + tag);

            // The list holds the codes that may follow a 50100 line, including "50260".
            var nextLine = "50100;50110;50150;50160;50200;50210;50240;50250;50260;50270;50271;50280;50290;50295;61000";
            // There is no empty test. An empty Next is found at index 0 and passes.
            if (nextLine.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tagDescription, "",
                    InterpreterHelper.msgFailedLineOptionalNext);

            return null;
        }
    }
}
