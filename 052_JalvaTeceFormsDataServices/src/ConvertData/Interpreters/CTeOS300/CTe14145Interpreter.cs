using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;


# region [TAG14145]

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    // Para a interpretação dos arquivos de CTe de Serviço de Transporte (CTe OS300).
    // Esta classe serve tanto para o arquivo que chega da camada de apresentação(web),
    // quanto para os arquivos da ferramenta JalvaTec.

    //[TAG14145] [TAG14000]
    //?[     14145    ]  CRTe      0-1     3-4 GRUPO DE TRIBUTAÇÃO PELO ICMS 45
    internal class CTe14145Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Checks the ICMS45 option. It must be the first child of 14000 and be followed by
        /// optional tax detail lines or the next group.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string strLineCheck, strNodeName;
            strLineCheck = "14145";
            strNodeName = "<ICMS45>";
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
            // Only 14000 is accepted before this line, so the option is always the first line
            // under the tax group.
            if (strPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty,
                    InterpreterHelper.msgFailedLinePrevious + strPreviousValid);
            }

            //validação linha posterior
            strNextValid = "14300;14400;14500;15000;23000;25500;26000;50000;61000";
            // Accepts 14300, 14400 or 14500, or the line that opens the next group. Another option
            // code is rejected.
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
