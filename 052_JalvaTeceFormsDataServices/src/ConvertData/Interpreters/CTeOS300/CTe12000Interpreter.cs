using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;


# region [TAG12000]

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    // Para a interpretação dos arquivos de CTe de Serviço de Transporte (CTe OS300).
    // Esta classe serve tanto para o arquivo que chega da camada de apresentação(web),
    // quanto para os arquivos da ferramenta JalvaTec.

    //[TAG12000] [TAG11000]
    //?[      12000   ] CRTe        1        2-N Grupo de informações do Emitente do CTe
    internal class CTe12000Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Accepts the issuer line only after one of the listed lines and only when the issuer
        /// address line follows it. Returns null when both neighbours pass, or the first error
        /// found.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string strLineCheck, strNodeName;
            strLineCheck = "12000";
            strNodeName = "<emit>";

            string strPreviousValid, strNextValid;

            //validação linha anterior
            strPreviousValid = "11100;11110;11200;11300;11340;11350";
            // The valid codes are joined into one string, so this is a substring search. Any
            // previous code that appears inside the list passes.
            if (strPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty, InterpreterHelper.msgFailedLinePrevious + "11110;11121");
            }

            //validação linha posterior
            strNextValid = "12010";
            // String.IndexOf returns 0 for an empty string, so an empty next line would pass the
            // search. The IsNullOrEmpty test is what rejects a missing next line.
            if (strNextValid.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                // The reported line is ActualLine + 1, so the message shows a one-based line
                // number.
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty, InterpreterHelper.msgFailedLineNext + strNextValid);
            }

            return null;
        }
    }
}
#endregion
