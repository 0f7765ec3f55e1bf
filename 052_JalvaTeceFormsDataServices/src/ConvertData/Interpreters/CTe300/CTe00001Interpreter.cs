using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe00001Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            //Variáveis
            string currentLine = "00000";

            // Regra TAF Linha anterior é valida.
            if (currentLine.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 1)
                return new TransformError(ctx.ActualLine, "00001", "<idLote>", "", InterpreterHelper.msgFailedLineNext + currentLine);

            // Regra TAF Linha posterior inválida
            currentLine = "10000";
            // currentLine is reused to hold the expected next code, so this error message ends in
            // "10000".
            if (currentLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, "00001", "<idLote>", "", InterpreterHelper.msgFailedLineNext + currentLine);

            return null;
        }
    }
}
