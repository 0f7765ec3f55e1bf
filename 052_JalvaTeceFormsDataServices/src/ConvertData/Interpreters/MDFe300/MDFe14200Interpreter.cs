/*
 * Checks where a 14200 entry (<veicTracao>) may sit while the text is converted to XML. The
 * context's parent node must be 14000. When ActualLine is 2, the previous code must be one of five
 * codes from 14000 to 14130. The next code must be 14210 or 14220. Tests run in that order, and
 * the first failure is returned as a TransformError; null means none failed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
    class MDFe14200Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string condicionalValue;  // Linha que deveria ser a anterior
            string missingTags;
            string line;
            string condicionalField = "14200";
            string missingField = "<veicTracao>";
            string missingfather = "14000";
            string msgMissing = string.Format(InterpreterHelper.msgMissingFather, missingfather);

            // A missing parent, or a LineNumber other than 14000, fails first. The error points at
            // ActualLine + 1, so 3 when ActualLine is 2.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(missingfather))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty, msgMissing);
            }

            condicionalValue = "14000;14100;14110;14121;14130"; // Linhas que deveria ser a anterior
            line = "14000";
            missingTags = InterpreterHelper.msgFailedLinePrevious + line;
            // A Previous of "14100" is found at index 6 of the list and passes. The test only runs
            // when ActualLine equals 2, and its error reports ActualLine itself.
            if (condicionalValue.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
            {
                return new TransformError(ctx.ActualLine, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            condicionalValue = "14210;14220"; // Linhas que deveria ser a próxima
            line = "14220";
            missingTags = InterpreterHelper.msgFailedLineNext + line;
            // "14210" is at index 0 and "14220" at index 6. An empty Next yields index 0, so
            // IsNullOrEmpty is the part that rejects it. The message names 14220 only.
            if (condicionalValue.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            return null;
        }
    }
}
