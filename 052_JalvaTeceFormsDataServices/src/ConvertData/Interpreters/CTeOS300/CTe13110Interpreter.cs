using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;


# region [TAG13110]

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    // Para a interpretação dos arquivos de CTe de Serviço de Transporte (CTe OS300).
    // Esta classe serve tanto para o arquivo que chega da camada de apresentação(web),
    // quanto para os arquivos da ferramenta JalvaTec.

    //[TAG13110] [TAG13000]
    //?[     13110    ] CRTe      2-20     Componentes do Valor da Prestação do Serviço
    internal class CTe13110Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Checks one value component line. Components may repeat, so a component may follow either
        /// the value line or another component.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string strLineCheck, strNodeName;
            strLineCheck = "13110";
            strNodeName = "<comp>";

            string strPreviousValid, strNextValid;

            //validação da linha pai
            var lineFather = "13000";
            // Every component must hang under 13000. A component placed after a different group
            // fails here first.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty, String.Format(InterpreterHelper.msgMissingFather, lineFather));
            }

            //validação linha anterior
            strPreviousValid = "13000;13110";
            // Listing 13110 allows runs such as 13000, 13110, 13110.
            if (strPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty, InterpreterHelper.msgFailedLinePrevious + "13000");
            }

            //validação linha posterior
            strNextValid = "13110;14000";
            // The run of components ends at the tax line 14000, which is the only other line
            // accepted next.
            if (strNextValid.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty, InterpreterHelper.msgFailedLineNext + "14000");
            }

            return null;
        }
    }
}
#endregion
