using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;


# region [TAG14300]

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    // Para a interpretação dos arquivos de CTe de Serviço de Transporte (CTe OS300).
    // Esta classe serve tanto para o arquivo que chega da camada de apresentação(web),
    // quanto para os arquivos da ferramenta JalvaTec.

    //[TAG14300] [TAG014000]
    //?[      14300   ] CRTe      0-1      2    GRUPO TRIBUTAÇÃO PARTILHA ICMS
    internal class CTe14300Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Checks line 14300 under the tax group. It must follow one of the six ICMS options
        /// directly.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string strLineCheck, strNodeName;
            strLineCheck = "14300";
            strNodeName = "<imp>";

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
            strPreviousValid = "14100;14120;14145;14190;14200;14210";
            // Accepts any of the six option codes, so 14300 always comes after the chosen option
            // and never before it.
            if (strPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty,
                    InterpreterHelper.msgFailedLinePrevious + strPreviousValid);
            }

            //validação linha posterior
            strNextValid = "14400;14500;15000;23000;25500;26000;50000;61000";
            // Because 14300 is not in this list, the line cannot repeat. Order continues with
            // 14400, 14500, or the next group.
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
