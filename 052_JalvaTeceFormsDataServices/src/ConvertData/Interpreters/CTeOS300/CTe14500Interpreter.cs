using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

# region [TAG14500]
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    // Para a interpretação dos arquivos de CTe de Serviço de Transporte (CTe OS300).
    // Esta classe serve tanto para o arquivo que chega da camada de apresentação(web),
    // quanto para os arquivos da ferramenta JalvaTec.

    //[TAG14500] [TAG014000]
    //?[      14500   ] CRTe      0-1      2    INFORMAÇÕES ADICIONAIS DE INTERESSE DO FISCO
    internal class CTe14500Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Checks line 14500, the last possible line of the tax group. It follows an option, 14300
        /// or 14400.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string strLineCheck, strNodeName;
            strLineCheck = "14500";
            strNodeName = "<infTribFed>";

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
            strPreviousValid = "14100;14120;14145;14190;14200;14210;14300;14400";
            // Accepts every earlier line of the tax group, because 14300 and 14400 are each
            // optional.
            if (strPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty,
                    InterpreterHelper.msgFailedLinePrevious + strPreviousValid);
            }

            //validação linha posterior
            strNextValid = "15000;25500;26000;50000;61000";
            // Only lines outside the tax group may follow, which closes the 14000 group here.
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
