using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

# region [TAG14400]

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    // Para a interpretação dos arquivos de CTe de Serviço de Transporte (CTe OS300).
    // Esta classe serve tanto para o arquivo que chega da camada de apresentação(web),
    // quanto para os arquivos da ferramenta JalvaTec.

    //[TAG14400] [TAG014000]
    //?[      14400   ] CRTe      1         2    DETERMINAÇÃO DO ICMS INTERESTADUAL PARA A UF DE TÉRMINO DA PRESTAÇÃO
    internal class CTe14400Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Checks line 14400 under the tax group. It follows an option or 14300, and comes before
        /// 14500 or the next group.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string strLineCheck, strNodeName;
            strLineCheck = "14400";
            strNodeName = "<ICMSUFFim>";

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
            strPreviousValid = "14100;14120;14145;14190;14200;14210;14300";
            // Includes 14300, so the partition line may come between the option and this line.
            if (strPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty,
                    InterpreterHelper.msgFailedLinePrevious + strPreviousValid);
            }

            //validação linha posterior
            strNextValid = "14500;15000;23000;25500;26000;50000;61000";
            // Excludes 14300 and 14400, so the tax lines stay in ascending order without repeats.
            if (strNextValid.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty,
                    InterpreterHelper.msgFailedLineNext + strNextValid);
            }
            return null;
        }
    }
}
#endregion
