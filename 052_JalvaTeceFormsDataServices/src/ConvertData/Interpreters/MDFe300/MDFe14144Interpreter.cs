/*
 * Checks where a 14144 entry may sit while the text is converted to XML. It uses the context's
 * parent node and its previous and next codes. The parent must be 14140, then the previous code
 * and then the next code must be in allowed lists. The first failure returns a TransformError
 * tagged 14144 and <infBanc>. Null means all three tests passed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
    class MDFe14144Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string condicionalValue;  // Linha que deveria ser a anterior
            string missingTags;
            string line;
            string condicionalField = "14144";
            string missingField = "<infBanc>";
            string missingfather = "14140";
            string msgMissing = string.Format(InterpreterHelper.msgMissingFather, missingfather);

            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(missingfather))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty, msgMissing);
            }

            condicionalValue = "14140;14141;14142"; // Linhas que deveria ser a anterior
            line = "14100";
            missingTags = InterpreterHelper.msgFailedLinePrevious + line;
            // This test fires only on ActualLine 2. For example, a Previous of "14142" is found at
            // index 12 of "14140;14141;14142", so there is no error.
            if (condicionalValue.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
            {
                return new TransformError(ctx.ActualLine, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            condicionalValue = "14140;14200"; // Linhas que deveria ser a próxima
            line = "14200";
            missingTags = InterpreterHelper.msgFailedLineNext + line;
            // A Next of "14200" is found at index 6 and passes. A null or empty Next is caught by
            // IsNullOrEmpty, because an empty string always has IndexOf 0.
            if (condicionalValue.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            return null;
        }
    }
}
