/*
 * Checks where a 14143 entry may sit while the text is converted to XML. It uses the context's
 * parent node and its previous and next codes. Three tests run in order: the parent must be 14140,
 * then the previous code and then the next code must be in allowed lists. The first test that
 * fails returns a TransformError tagged 14143 and <infBanc>. A null result means all three tests
 * passed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
    class MDFe14143Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string condicionalValue;  // Linha que deveria ser a anterior
            string missingTags;
            string line;
            string condicionalField = "14143";
            string missingField = "<infBanc>";
            string missingfather = "14140";
            string msgMissing = string.Format(InterpreterHelper.msgMissingFather, missingfather);

            // A missing parent, or one whose LineNumber is not 14140, fails at once. The error
            // points one past the current line, so 7 when ActualLine is 6.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(missingfather))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty, msgMissing);
            }

            condicionalValue = "14140;14141;14142"; // Linhas que deveria ser a anterior
            line = "14100";
            missingTags = InterpreterHelper.msgFailedLinePrevious + line;
            // The previous-code test applies only when ActualLine is 2 and reports that line
            // itself. A Previous of "14141" sits at index 6 of the list, so it passes.
            if (condicionalValue.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
            {
                return new TransformError(ctx.ActualLine, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            condicionalValue = "14140;14200"; // Linhas que deveria ser a próxima
            line = "14140";
            missingTags = InterpreterHelper.msgFailedLineNext + line;
            // An empty Next gives IndexOf 0 and passes the first half, so IsNullOrEmpty is what
            // rejects it. Only the code 14140 goes into the message, though the list also accepts
            // 14200.
            if (condicionalValue.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            return null;
        }
    }
}
