/*
 * Checks where a 14210 entry (<prop>) may sit while the text is converted to XML. The context's
 * parent node must be 14200. When ActualLine is 2, the previous code must be 14200. The next code
 * must be 14220. Tests run in that order, and the first failure is returned as a TransformError
 * tagged 14210; null means all three passed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
    class MDFe14210Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string condicionalValue;  // Linha que deveria ser a anterior
            string missingTags;
            string line;
            string condicionalField = "14210";
            string missingField = "<prop>";
            string missingfather = "14200";
            string msgMissing = string.Format(InterpreterHelper.msgMissingFather, missingfather);

            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(missingfather))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty, msgMissing);
            }

            // The allowed-previous list here is the single parent code, reused both as the list
            // and as the code in the message. The test still runs only when ActualLine is 2.
            condicionalValue = missingfather; // Linhas que deveria ser a anterior
            line = missingfather; 
            missingTags = InterpreterHelper.msgFailedLinePrevious + line;
            if (condicionalValue.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
            {
                return new TransformError(ctx.ActualLine, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            condicionalValue = "14220"; // Linhas que deveria ser a próxima
            line = "14220";
            missingTags = InterpreterHelper.msgFailedLineNext + line;
            // Only "14220" is accepted as the next code, found at index 0. An empty Next also
            // gives index 0, which is why IsNullOrEmpty is checked as well.
            if (condicionalValue.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            return null;
        }
    }
}
