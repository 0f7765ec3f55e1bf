/*
 * Checks where a 14145 entry may sit while the text is converted to XML. It uses the context's
 * parent node and its previous and next codes. The parent must be 14140, then the previous code
 * and then the next code must be in allowed lists. The first failure returns a TransformError
 * tagged 14145 and <infBanc>. Null means every test passed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
    class MDFe14145Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string condicionalValue;  // Linha que deveria ser a anterior
            string missingTags;
            string line;
            string condicionalField = "14145";
            string missingField = "<infBanc>";
            string missingfather = "14140";
            string msgMissing = string.Format(InterpreterHelper.msgMissingFather, missingfather);
            // A null parent, or a parent whose LineNumber is not 14140, returns at once. The error
            // names ActualLine + 1, so 10 when ActualLine is 9.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(missingfather))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty, msgMissing);
            }

            condicionalValue = "14140;14141;14142"; // Linhas que deveria ser a anterior
            line = "14100";
            missingTags = InterpreterHelper.msgFailedLinePrevious + line;
            // The previous-code test is active only when ActualLine is 2. "14140" is found at
            // index 0 of the list, so a Previous of 14140 passes.
            if (condicionalValue.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
            {
                return new TransformError(ctx.ActualLine, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            condicionalValue = "14140;14200"; // Linhas que deveria ser a próxima
            line = "14200";
            missingTags = InterpreterHelper.msgFailedLineNext + line;
            // Next must be "14140" (index 0) or "14200" (index 6). An empty Next would pass
            // IndexOf with 0, so IsNullOrEmpty must stay in the condition to reject it.
            if (condicionalValue.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty,
                             missingTags);
            }
            return null;
        }
    }
}
