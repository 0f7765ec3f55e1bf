/*
 * Validates where a 12010 record, the <enderEmit> node, sits in the text layout being turned into
 * XML. Check runs three tests in a fixed order: parent node, previous line code, then next line
 * code. It returns a TransformError for the first test that fails, or null when all pass. Every
 * test reads only the InterpreterContext; the engine argument is not read.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

# region [TAG12010]

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    // Para a interpretação dos arquivos de CTe de Serviço de Transporte (CTe OS300).
    // Esta classe serve tanto para o arquivo que chega da camada de apresentação(web),
    // quanto para os arquivos da ferramenta JalvaTec.

    //[TAG12010] [TAG12000]
    //?[      12010   ] CRTe        0-1      3       ENDEREÇO do Emitente do CT-e
    internal class CTe12010Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            # region [Local Variable]
            string strLineCheck, strNodeName;
            strLineCheck = "12010";
            strNodeName = "<enderEmit>";

            string strPreviousValid, strNextValid;
            # endregion

            # region [Validate Father]
            var lineFather = "12000";
            // The node tree must place this line under a 12000 node. A missing parent, or a parent
            // with any other code, fails here before the line-order tests run.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName,
                                            String.Empty, String.Format(InterpreterHelper.msgMissingFather, lineFather));
            }
            # endregion

            # region [Validate Previous]
            strPreviousValid = strNextValid = "12000";
            // The allowed codes are semicolon text, so membership is a substring search: Previous
            // "12000" gives index 0 and passes, while "11000" gives -1 and fails.
            if (strPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty,
                                            InterpreterHelper.msgFailedLinePrevious + strPreviousValid);
            }
            # endregion

            # region [Validate Next]
            strNextValid = "12500;13000";
            // An empty Next would return index 0 from IndexOf and pass, so the IsNullOrEmpty test
            // makes a missing following line an error; "12500" and "13000" both pass.
            if (strNextValid.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty,
                                            InterpreterHelper.msgFailedLineNext + "13000");
            }
            # endregion

            return null;
        }
    }
}
#endregion
