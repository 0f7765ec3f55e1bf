/*
 * Checks a 50240 line: its parent must be 50000, the previous line must be 50000 or one of the
 * listed codes up to 50210, and the next line must come from a fixed list. The first failing check
 * returns a TransformError; null accepts the line.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe50240Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string tag = "50240";
            const string tagDescription = "<ErpControl>";
            string linePrevious = "50000";

            // A parent failure here is reported with the msgRepetLineNfe text, formatted with the
            // tag.
            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(linePrevious)))
                return new TransformError(ctx.ActualLine + 1, tag, tagDescription, "",
                    string.Format(InterpreterHelper.msgRepetLineNfe, tag));

            // 50240 is absent, so a second 50240 directly after the first fails this check.
            var previousLine = "50000;50100;50110;50150;50160;50200;50210";
            // This value is used only in the previous-line failure message.
            linePrevious = "50000";
            if (previousLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, "50240", "<PrinterKey>", "",
                    InterpreterHelper.msgFailedLinePrevious + linePrevious);

            // 50240 is absent here as well, so 50240 can appear only once in a row.
            var nextLine = "10000;50250;50260;50270;50271;50280;50290;50295;61000";
            // An empty Next is found at index 0 and passes.
            if (nextLine.IndexOf(ctx.Next) < 0) 
                return new TransformError(ctx.ActualLine + 1, "50240", "<PrinterKey>", "",
                    InterpreterHelper.msgFailedLineOptionalNext);

            return null;
        }
    }
}
