using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;


# region [TAG13000]

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    // Para a interpretação dos arquivos de CTe de Serviço de Transporte (CTe OS300).
    // Esta classe serve tanto para o arquivo que chega da camada de apresentação(web),
    // quanto para os arquivos da ferramenta JalvaTec.

    //[TAG13000] [TAG12510] [tag12500] 
    //?[       13000  ]  CRTe      1         3     Grupo de Descrição da Prestação
    internal class CTe13000Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Checks the service value line. It may follow the issuer address line directly or the
        /// service taker group. It must be followed by a value component or the tax line.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string strLineCheck, strNodeName;
            strLineCheck = "13000";
            strNodeName = "<vPrest>";

            string strPreviousValid, strNextValid;

            //validação linha anterior
            strPreviousValid = "12010;12500;12510";
            // 12500 is listed even though the taker check requires 12510 after 12500.
            if (strPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty, InterpreterHelper.msgFailedLinePrevious + "12010");
            }

            //validação linha posterior
            strNextValid = "13110;14000";
            // Components 13110 are optional, so the tax line 14000 may come straight after.
            if (strNextValid.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty, InterpreterHelper.msgFailedLineNext + "14000");
            }

            return null;
        }
    }
}
#endregion
