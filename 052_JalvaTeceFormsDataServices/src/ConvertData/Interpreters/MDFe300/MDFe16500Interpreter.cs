/*
 * Checks where a 16500 entry (<infUnidTranspVazia>) may sit while the text is converted to XML.
 * The context's parent node must be 16000. When ActualLine is 2, the previous code must be one of
 * the six codes 16000 to 16500. The next code must be 16500 or 18000. The first failing test
 * returns a TransformError tagged 16500; null means every test passed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
    class MDFe16500Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string condicionalValue;  // Linha que deveria ser a anterior
            string missingTags;
            string line;
            string condicionalField = "16500";
            string missingField = "<infUnidTranspVazia>";
            string missingfather = "16000";
            string msgMissing = string.Format(InterpreterHelper.msgMissingFather, missingfather);

            // A missing parent, or a LineNumber other than 16000, is rejected first. The error
            // names ActualLine + 1, e.g. 9 when ActualLine is 8.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(missingfather))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty, msgMissing);
            }

            condicionalValue = "16000;16100;16200;16300;16400;16500"; // Linhas que deveria ser a anterior
            line = missingfather;
            missingTags = InterpreterHelper.msgFailedLinePrevious + line;
            // A Previous of "16500" is at index 30 of the six-code list, so it passes. This test
            // runs only when ActualLine equals 2.
            if (condicionalValue.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
            {
                return new TransformError(ctx.ActualLine, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            condicionalValue = "16500;18000"; // Linhas que deveria ser a próxima
            line = "18000";
            missingTags = InterpreterHelper.msgFailedLineNext + line;
            // "18000" sits at index 6 of "16500;18000". Because an empty Next gives IndexOf 0, the
            // IsNullOrEmpty test is what rejects it.
            if (condicionalValue.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            return null;
        }
    }
}
