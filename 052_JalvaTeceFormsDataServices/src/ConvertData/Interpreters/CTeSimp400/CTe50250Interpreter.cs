/*
 * Checks a 50250 line: its parent must be 50000, the previous line must be 50000 or one of the
 * codes up to 50240, and the next line must come from a fixed list. The first failing check
 * returns a TransformError; null accepts the line.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe50250Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string tag = "50250";
            const string tagDescription = "<PrinterKey>";
            string linePrevious = "50000";

            // A parent failure is reported with the msgRepetLineNfe text, formatted with "50250".
            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(linePrevious)))
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    string.Format(InterpreterHelper.msgRepetLineNfe, tag));

            // 50240 is included, so 50250 may directly follow 50240. 50250 itself is not in the
            // list.
            var previousLine = "50000;50100;50110;50150;50160;50200;50210;50240";
            // This value is used only in the previous-line failure message.
            linePrevious = "50000";
            if (previousLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, "50250", "<PrinterKey>", "",
                    InterpreterHelper.msgFailedLinePrevious + linePrevious);

            // Neither 50240 nor 50250 is listed, so neither may come directly after 50250.
            var nextLine = "10000;50260;50270;50271;50280;50290;50295;61000";
            // An empty Next passes because IndexOf("") returns 0.
            if (nextLine.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, "50250", "<PrinterKey>", "",
                    InterpreterHelper.msgFailedLineOptionalNext);

            return null;
        }
    }
}
