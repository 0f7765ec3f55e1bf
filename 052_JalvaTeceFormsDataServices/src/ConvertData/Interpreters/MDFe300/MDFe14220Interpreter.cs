/*
 * Checks where a 14220 entry (<condutor>) may sit while the text is converted to XML. The
 * context's parent node must be 14200. When ActualLine is 2, the previous code must be 14200,
 * 14210 or 14220. The next code must be 14220, 14300, 14400 or 18000. The first failing test
 * returns a TransformError; null means all three passed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
    class MDFe14220Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string condicionalValue;  // Linha que deveria ser a anterior
            string missingTags;
            string line;
            string condicionalField = "14220";
            string missingField = "<condutor>";
            string missingfather = "14200";
            string msgMissing = string.Format(InterpreterHelper.msgMissingFather, missingfather);
            // A missing parent, or a LineNumber other than 14200, fails first. The error points
            // one line ahead, so 8 when ActualLine is 7.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(missingfather))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty, msgMissing);
            }

            condicionalValue = "14200;14210;14220"; // Linhas que deveria ser a anterior
            line = missingfather;
            missingTags = InterpreterHelper.msgFailedLinePrevious + line;
            // The list includes 14220 itself, so repeated 14220 entries pass, e.g. "14220" at
            // index 12. This test only runs on ActualLine 2.
            if (condicionalValue.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
            {
                return new TransformError(ctx.ActualLine, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            condicionalValue = "14220;14300;14400;18000"; // Linhas que deveria ser a próxima
            line = "18000";
            missingTags = InterpreterHelper.msgFailedLineNext + line;
            // "18000" is found at index 18 of "14220;14300;14400;18000" and passes. An empty Next
            // would give index 0, so IsNullOrEmpty rejects it. The message names only 18000.
            if (condicionalValue.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            return null;
        }
    }
}
