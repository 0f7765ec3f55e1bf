using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;


# region [TAG15110]

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    // Para a interpretação dos arquivos de CTe de Serviço de Transporte (CTe OS300).
    // Esta classe serve tanto para o arquivo que chega da camada de apresentação(web),
    // quanto para os arquivos da ferramenta JalvaTec.

    //[TAG15110] [TAG15100]  //?[      15110   ] CTe Informações de quantidade
    internal class CTe15110Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Checks the quantity line. It must be a child of 15100 and come directly after it, so it
        /// appears at most once per 15100.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string strLineCheck, strNodeName;
            strLineCheck = "15110";
            strNodeName = "<infQ>";

            string strPreviousValid, strNextValid;

            //validação da linha pai
            var lineFather = "15100";
            // A null parent, or a parent other than 15100, is reported as a missing parent 15100.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty, String.Format(InterpreterHelper.msgMissingFather, lineFather));
            }

            //validação linha anterior
            strPreviousValid = "15100";
            if (strPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty, InterpreterHelper.msgFailedLinePrevious + "15100");
            }

            //validação linha posterior
            strNextValid = "15200;15300;15400;22000;23000;25500;26000;50000;61000";
            // 15110 is not accepted next, so the quantity line cannot repeat.
            if (strNextValid.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty, InterpreterHelper.msgFailedLineNext + "25500");
            }
            return null;
        }
    }
}
#endregion
