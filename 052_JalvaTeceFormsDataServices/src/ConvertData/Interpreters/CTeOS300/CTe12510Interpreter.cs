using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

# region [TAG12510]

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    // Para a interpretação dos arquivos de CTe de Serviço de Transporte (CTe OS300).
    // Esta classe serve tanto para o arquivo que chega da camada de apresentação(web),
    // quanto para os arquivos da ferramenta JalvaTec.

    //[TAG13000] [TAG12510] [TAG12500]
    //?[      12510   ] CRTe        2-5       2     Grupo ENDEREÇO do Tomador
    internal class CTe12510Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Checks the service taker address line. It must be a child of 12500, come directly after
        /// it, and be followed by the service value line 13000.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string strLineCheck, strNodeName;
            strLineCheck = "12510";
            strNodeName = "<enderToma>";

            string strPreviousValid, strNextValid;

            //validação da linha pai
            var lineFather = "12500";
            // A null parent means the line sits at top level. That is reported with the expected
            // parent code.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty, String.Format(InterpreterHelper.msgMissingFather, lineFather));
            }

            //validação linha anterior
            strPreviousValid = "12500";
            // The parent check has already passed, so this only enforces that no sibling comes
            // between 12500 and this line.
            if (strPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty, InterpreterHelper.msgFailedLinePrevious + strPreviousValid);
            }

            //validação linha posterior
            strNextValid = "13000";
            // This allows only 13000, so the taker group is closed by exactly one address line.
            if (strNextValid.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty, InterpreterHelper.msgFailedLineNext + strNextValid);
            }

            return null;
        }
    }
}
#endregion
