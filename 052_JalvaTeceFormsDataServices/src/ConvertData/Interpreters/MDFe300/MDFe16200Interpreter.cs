/*
 * Checks where a 16200 entry (<infTermDescarreg>) may sit while the text is converted to XML. The
 * context's parent node must be 16000. When ActualLine is 2, the previous code must be 16000,
 * 16100 or 16200. The next code must be 16200 to 16500 or 18000. Tests run in that order, and the
 * first failure is returned as a TransformError; null means none failed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
    class MDFe16200Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string condicionalValue;  // Linha que deveria ser a anterior
            string missingTags;
            string line;
            string condicionalField = "16200";
            string missingField = "<infTermDescarreg>";
            string missingfather = "16000";
            string msgMissing = string.Format(InterpreterHelper.msgMissingFather, missingfather);

            // A null parent, or one whose LineNumber is not 16000, fails first. The error names
            // ActualLine + 1, so 11 when ActualLine is 10.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(missingfather))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty, msgMissing);
            }

            condicionalValue = "16000;16100;16200"; // Linhas que deveria ser a anterior
            line = missingfather;
            missingTags = InterpreterHelper.msgFailedLinePrevious + line;
            // A Previous of "16200" is at index 12 of "16000;16100;16200" and passes. This test is
            // evaluated only when ActualLine equals 2.
            if (condicionalValue.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
            {
                return new TransformError(ctx.ActualLine, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            condicionalValue = "16200;16300;16400;16500;18000"; // Linhas que deveria ser a próxima
            line = "18000";
            missingTags = InterpreterHelper.msgFailedLineNext + line;
            // "18000" is found at index 24 of the five-code next list. IsNullOrEmpty is kept
            // because an empty Next returns index 0 and would pass IndexOf.
            if (condicionalValue.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            return null;
        }
    }
}
