using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;


# region [TAG15200]

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    // Para a interpretação dos arquivos de CTe de Serviço de Transporte (CTe OS300).
    // Esta classe serve tanto para o arquivo que chega da camada de apresentação(web),
    // quanto para os arquivos da ferramenta JalvaTec.

    //[TAG15200] [TAG15000]
    //?[      15200   ] CRTe      0-1 Detalhamento de Documentos Anteriores
    internal class CTe15200Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Checks the previous document detail line. It hangs under 15000 and may repeat.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string strLineCheck, strNodeName;
            strLineCheck = "15200";
            strNodeName = "<infDocRef>";

            string strPreviousValid, strNextValid;

            //validação da linha pai
            var lineFather = "15000";
            // A parent of 15100 fails here even when 15110 came before, because this line belongs
            // directly under 15000.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty, String.Format(InterpreterHelper.msgMissingFather, lineFather));
            }

            //validação linha anterior
            strPreviousValid = "15110;15100;15200";
            // Accepts 15100 or 15110 before the first detail line, and 15200 for each repeat after
            // it.
            if (strPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty, InterpreterHelper.msgFailedLinePrevious + "15110;15100;15200");
            }

            //validação linha posterior
            strNextValid = "10000;15200;15300;15400;22000;23000;25500;26000;50000;61000";
            // Listing 15200 here is what allows a run of detail lines.
            if (strNextValid.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty, InterpreterHelper.msgFailedLineNext + strNextValid);
            }
            return null;
        }
    }
}
#endregion
