using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe1000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var f = "1000";
            var x = "<idLote>";

            if (ctx.CountLine(f) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, f, x, "", string.Format(InterpreterHelper.msgRepetLineNfe, f));
            }

            // This error reports ctx.ActualLine as it is, while the other two errors built here
            // report ctx.ActualLine + 1.
            if (ctx.Previous != "0000")
            {
                return new TransformError(ctx.ActualLine, f, x, "", InterpreterHelper.msgFailedLinePrevious + "0000");
            }

            // A missing next line counts as a wrong one and fails here too.
            if (ctx.Next != "2000" || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, f, x, "", InterpreterHelper.msgFailedLineNext + "2000");
            }

            return null;
        }
    }
}
