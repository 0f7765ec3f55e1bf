/*
 * Checks where an 18000 entry (<infDoc>) may sit while the text is converted to XML. The context's
 * parent node must be 11000. When ActualLine is 2, the previous code must be one of twelve codes
 * that can end the 14xxx, 15000, 16xxx or 17200 groups. The next code must be 18100. The first
 * failing test returns a TransformError tagged 18000; null means all three passed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
    class MDFe18000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string condicionalValue;  // Linha que deveria ser a anterior
            string missingTags;
            string line;
            string condicionalField = "18000";
            string missingField = "<infDoc>";
            string missingfather = "11000";
            string msgMissing = string.Format(InterpreterHelper.msgMissingFather, missingfather);
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(missingfather))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty, msgMissing);
            }

            condicionalValue = "14220;14300;14310;14400;15000;16000;16100;16200;16300;16400;16500;17200"; // Linhas que deveria ser a anterior
            line = "14220;15000;16000;17200";
            missingTags = InterpreterHelper.msgFailedLinePrevious + line;
            // A Previous of "17200" is at index 66, the last of the twelve entries, and passes.
            // The message lists four codes instead of all twelve. This test applies only when
            // ActualLine is 2.
            if (condicionalValue.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
            {
                return new TransformError(ctx.ActualLine, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            condicionalValue = "18100"; // Linhas que deveria ser a próxima
            line = "18100";
            missingTags = InterpreterHelper.msgFailedLineNext + line;
            // Only "18100" passes, at index 0. An empty Next also yields index 0, so IsNullOrEmpty
            // is what rejects it.
            if (condicionalValue.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            return null;
        }
    }
}
