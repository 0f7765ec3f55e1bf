/*
 * Checks where a 14400 entry (<lacRodo>) may sit while the text is converted to XML. The context's
 * parent node must be 14000. When ActualLine is 2, the previous code must be 14220, 14300, 14310
 * or 14400. The next code must be 14400 or 18000. Tests run in that order, and the first failure
 * is returned as a TransformError; null means all passed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
    class MDFe14400Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string condicionalValue;  // Linha que deveria ser a anterior
            string missingTags;
            string line;
            string condicionalField = "14400";
            string missingField = "<lacRodo>";
            string missingfather = "14000";
            string msgMissing = string.Format(InterpreterHelper.msgMissingFather, missingfather);
            // A missing parent, or a LineNumber other than 14000, is rejected first. The error
            // names ActualLine + 1, so 9 when ActualLine is 8.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(missingfather))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty, msgMissing);
            }

            condicionalValue = "14220;14300;14310;14400"; // Linhas que deveria ser a anterior
            line = "14220";
            missingTags = InterpreterHelper.msgFailedLinePrevious + line;
            // Only on ActualLine 2. A Previous of "14400" is at index 18 of the list, so
            // consecutive 14400 entries pass.
            if (condicionalValue.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
            {
                return new TransformError(ctx.ActualLine, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            condicionalValue = "14400;18000"; // Linhas que deveria ser a próxima
            line = "18000";
            missingTags = InterpreterHelper.msgFailedLineNext + line;
            // "18000" sits at index 6 of "14400;18000". IsNullOrEmpty rejects an empty Next, which
            // IndexOf alone would accept with index 0.
            if (condicionalValue.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            return null;
        }
    }
}
