/*
 * Publishes this instance's DocumentNumber into the static
 * AbstractTransformToXmlEngine.CurrentDocumentNumber, which is set even when a rule below fails.
 * It then checks the 10000 line (<CTe>) against its neighbours.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe10000Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Starts empty, and Check copies it out on every call.
        /// </summary>
        public string DocumentNumber = string.Empty;

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            AbstractTransformToXmlEngine.CurrentDocumentNumber = DocumentNumber;
            
            //Variáveis
            string currentLine = "10000";
            string NameTag = "<CTe>";

            // Regra TAF Linha anterior é valida.
            string nTag = "00001";
            // The previous-line rule applies only when ActualLine is 2. The next-line rule applies
            // at any position and needs a non-empty code found in "11000".
            if (nTag.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
                return new TransformError(ctx.ActualLine, currentLine, NameTag, "", InterpreterHelper.msgFailedLinePrevious + nTag);

                // Regra TAF Linha posterior inválida
                nTag = "11000";
                if (nTag.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                    return new TransformError(ctx.ActualLine + 1, currentLine, NameTag, "", InterpreterHelper.msgFailedLineNext + nTag);
            
            return null;
        }
    }
}
