/*
 * Validates a 15100 record, the <infServico> node. It must hang under a 15000 node, directly
 * follow the 15000 line, and be followed by a 15110 line or one of the later codes in the list.
 * Check returns the first failing test as a TransformError, or null when the line fits.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;


# region [TAG15100]

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    // Para a interpretação dos arquivos de CTe de Serviço de Transporte (CTe OS300).
    // Esta classe serve tanto para o arquivo que chega da camada de apresentação(web),
    // quanto para os arquivos da ferramenta JalvaTec.

    //[TAG15100] [TAG15000]  //?[      15100   ] CTe       0-1      2 Informações da prestação do serviço
    internal class CTe15100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            #region [Local Variable]
            string strLineCheck, strNodeName;
            strLineCheck = "15100";
            strNodeName = "<infServico>";

            string strPreviousValid, strNextValid;
            #endregion

            #region [Validate Father]
            var lineFather = "15000";
            // A null parent, or one coded other than 15000, fails first, so the order tests never
            // run for a node attached in the wrong place.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty, String.Format(InterpreterHelper.msgMissingFather, lineFather));
            }
            #endregion

            #region [Validate Previous]
            strPreviousValid = strNextValid = "15000";
            // Membership is a substring search on the semicolon text: Previous "15000" matches at
            // 0 and passes, while "14500" gives -1 and fails.
            if (strPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                    return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty, InterpreterHelper.msgFailedLinePrevious + strPreviousValid);
            }
            #endregion
            #region [Validate Next]
            strNextValid = "10000;15110;15200;15300;15400;22000;23000;25500;26000;50000;61000";
            // Next "15110" or "22000" passes. An empty Next would match at index 0, which the
            // IsNullOrEmpty test turns into an error.
            if (strNextValid.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty,
                    InterpreterHelper.msgFailedLineNext + "10000;25500;26000");
            }
            #endregion

            return null;
        }
    }
}
#endregion
