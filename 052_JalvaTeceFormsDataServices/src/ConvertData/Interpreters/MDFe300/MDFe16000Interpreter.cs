/*
 * Checks where a 16000 entry (<aquav>) may sit while the text is converted to XML. The context's
 * parent node must be 13900. When ActualLine is 2, the previous code must be 13900. The next code
 * must be one of 16100 to 16500 or 18000. Tests run in that order, and the first failure returns a
 * TransformError; null means every test passed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
    class MDFe16000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string condicionalValue;  // Linha que deveria ser a anterior
            string missingTags;
            string line;
            string condicionalField = "16000";
            string missingField = "<aquav>";
            string missingfather = "13900";
            string msgMissing = string.Format(InterpreterHelper.msgMissingFather, missingfather);

            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(missingfather))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty, msgMissing);
            }

            // The single allowed previous code is the parent code itself. The test is only
            // evaluated when ActualLine is 2.
            condicionalValue = missingfather; // Linhas que deveria ser a anterior
            line = missingfather; 
            missingTags = InterpreterHelper.msgFailedLinePrevious + line;
            if (condicionalValue.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
            {
                return new TransformError(ctx.ActualLine, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            condicionalValue = "16100;16200;16300;16400;16500;18000"; // Linhas que deveria ser a próxima
            line = "18000";
            missingTags = InterpreterHelper.msgFailedLineNext + line;
            // "18000" is at index 30 of the six-code list and passes. An empty Next yields index
            // 0, so IsNullOrEmpty is needed to reject it. The message names only 18000.
            if (condicionalValue.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            return null;
        }
    }
}
