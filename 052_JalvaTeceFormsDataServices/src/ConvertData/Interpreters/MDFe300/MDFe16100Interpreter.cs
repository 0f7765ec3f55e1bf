/*
 * Checks where a 16100 entry (<infTermCarreg>) may sit while the text is converted to XML. The
 * context's parent node must be 16000. When ActualLine is 2, the previous code must be 16000 or
 * 16100. The next code must be 16100 to 16500 or 18000. The first failing test returns a
 * TransformError tagged 16100; null means all three passed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
    class MDFe16100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string condicionalValue;  // Linha que deveria ser a anterior
            string missingTags;
            string line;
            string condicionalField = "16100";
            string missingField = "<infTermCarreg>";
            string missingfather = "16000";
            string msgMissing = string.Format(InterpreterHelper.msgMissingFather, missingfather);
            // A missing parent, or a LineNumber other than 16000, returns an error at ActualLine +
            // 1, so 7 when ActualLine is 6.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(missingfather))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty, msgMissing);
            }

            condicionalValue = "16000;16100"; // Linhas que deveria ser a anterior
            line = missingfather;
            missingTags = InterpreterHelper.msgFailedLinePrevious + line;
            // A Previous of "16100" is at index 6 of "16000;16100", so repeated 16100 entries
            // pass. The test runs only on ActualLine 2, while the message names 16000.
            if (condicionalValue.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
            {
                return new TransformError(ctx.ActualLine, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            condicionalValue = "16100;16200;16300;16400;16500;18000"; // Linhas que deveria ser a próxima
            line = "18000";
            missingTags = InterpreterHelper.msgFailedLineNext + line;
            // "16300" is found at index 12 and passes. An empty Next gives IndexOf 0, so only
            // IsNullOrEmpty rejects it.
            if (condicionalValue.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            return null;
        }
    }
}
