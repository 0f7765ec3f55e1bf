/*
 * Checks where a 16400 entry (<infUnidCargaVazia>) may sit while the text is converted to XML. The
 * context's parent node must be 16000. When ActualLine is 2, the previous code must be one of
 * 16000 to 16400. The next code must be 16400, 16500 or 18000. Tests run in that order, and the
 * first failure is returned as a TransformError; null means all three passed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
    class MDFe16400Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string condicionalValue;  // Linha que deveria ser a anterior
            string missingTags;
            string line;
            string condicionalField = "16400";
            string missingField = "<infUnidCargaVazia>";
            string missingfather = "16000";
            string msgMissing = string.Format(InterpreterHelper.msgMissingFather, missingfather);

            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(missingfather))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty, msgMissing);
            }

            condicionalValue = "16000;16100;16200;16300;16400"; // Linhas que deveria ser a anterior
            line = missingfather;
            missingTags = InterpreterHelper.msgFailedLinePrevious + line;
            // A Previous of "16400" is found at index 24 of the five-code list and passes. The
            // test only applies when ActualLine is 2.
            if (condicionalValue.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
            {
                return new TransformError(ctx.ActualLine, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            condicionalValue = "16400;16500;18000"; // Linhas que deveria ser a próxima
            line = "18000";
            missingTags = InterpreterHelper.msgFailedLineNext + line;
            // "18000" is at index 12 of "16400;16500;18000". An empty Next yields index 0, so
            // IsNullOrEmpty is needed to turn it into an error.
            if (condicionalValue.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            return null;
        }
    }
}
