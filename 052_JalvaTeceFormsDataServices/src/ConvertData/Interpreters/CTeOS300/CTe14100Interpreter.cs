using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;


# region [TAG14100]

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    // Para a interpretação dos arquivos de CTe de Serviço de Transporte (CTe OS300).
    // Esta classe serve tanto para o arquivo que chega da camada de apresentação(web),
    // quanto para os arquivos da ferramenta JalvaTec.

    //[TAG14100] [TAG014000]
    //?[       14100  ] CRTe       0-1      3-4   GRUPO DE TRIBUTAÇÃO NORMAL DO ICMS
    internal class CTe14100Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Checks the ICMS00 option. It must be a direct child of 14000 and come right after it, so
        /// it is the first line of the tax group.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string strLineCheck, strNodeName;
            strLineCheck = "14100";
            strNodeName = "<ICMS00>";

            string strPreviousValid, strNextValid;

            //validação da linha pai
            var lineFather = "14000";
            // A null parent, or a parent other than 14000, is reported as a missing parent 14000.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty,
                                        String.Format(InterpreterHelper.msgMissingFather, lineFather));
            }

            //validação linha anterior
            strPreviousValid = "14000";
            // Only 14000 is accepted, so no other option or tax line may come before this one.
            if (strPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty,
                    InterpreterHelper.msgFailedLinePrevious + strPreviousValid);
            }

            //validação linha posterior
            strNextValid = "14300;14400;14500;15000;23000;25500;26000;50000;61000";
            // Accepts the optional tax lines 14300, 14400 and 14500, or the lines that open the
            // next group, such as 15000. A second option line is not accepted here.
            if (strNextValid.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty,
                    InterpreterHelper.msgFailedLineNext + "15000;25500;26000");
            }

            return null;
        }
    }
}
#endregion
