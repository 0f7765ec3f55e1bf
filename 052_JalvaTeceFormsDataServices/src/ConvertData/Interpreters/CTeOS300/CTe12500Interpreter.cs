using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;


#region [TAG12500]
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    // Para a interpretação dos arquivos de CTe de Serviço de Transporte (CTe OS300).
    // Esta classe serve tanto para o arquivo que chega da camada de apresentação(web),
    // quanto para os arquivos da ferramenta JalvaTec.

    //[TAG13000] [TAG12510] [TAG12500]
    //?[      12500   ] CRTe        1        0-N       Grupo de informações do Tomador 0 ou 1
    internal class CTe12500Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Checks the service taker line. It is only accepted right after the issuer address line,
        /// and its own address line must follow.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string strLineCheck, strNodeName;
            strLineCheck = "12500";
            strNodeName = "<toma>";

            string strPreviousValid, strNextValid;

            //validação linha anterior
            strPreviousValid = "12010";
            // Substring search over the list of valid codes. With a single code, this works as an
            // equality test for codes of the same length.
            if (strPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty, InterpreterHelper.msgFailedLinePrevious + "12010");
            }

            //validação linha posterior
            strNextValid = "12510";
            // The empty check is needed because IndexOf of an empty string returns 0.
            if (strNextValid.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty, InterpreterHelper.msgFailedLineNext + strNextValid);
            }

            return null;
        }
    }
}
#endregion
