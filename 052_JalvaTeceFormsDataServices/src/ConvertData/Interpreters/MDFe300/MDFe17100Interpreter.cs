/*
 * Checks where a 17100 entry (<trem>) may sit while the text is converted to XML. The context's
 * parent node must be 17000. When ActualLine is 2, the previous code must be 17000. The next code
 * must be 17200. Tests run in that order, and the first failure is returned as a TransformError
 * tagged 17100; null means none failed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
    class MDFe17100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string condicionalValue;  // Linha que deveria ser a anterior
            string missingTags;
            string line;
            string condicionalField = "17100";
            string missingField = "<trem>";
            string missingfather = "17000";
            string msgMissing = string.Format(InterpreterHelper.msgMissingFather, missingfather);

            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(missingfather))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty, msgMissing);
            }

            // The parent code is reused as the only allowed previous code. The test is evaluated
            // only when ActualLine is 2 and reports that line.
            condicionalValue = missingfather; // Linhas que deveria ser a anterior
            line = missingfather;
            missingTags = InterpreterHelper.msgFailedLinePrevious + line;
            if (condicionalValue.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
            {
                return new TransformError(ctx.ActualLine, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            condicionalValue = "17200"; // Linhas que deveria ser a próxima
            line = "17200";
            missingTags = InterpreterHelper.msgFailedLineNext + line;
            // Only "17200" is accepted next, at index 0. An empty Next would also score 0, so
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
