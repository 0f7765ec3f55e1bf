/*
 * Checks where a 17200 entry (<vag>) may sit while the text is converted to XML. The context's
 * parent node must be 17000. When ActualLine is 2, the previous code must be 17100 or 17200. The
 * next code must be 17200 or 18000. Tests run in that order, and the first failure returns a
 * TransformError tagged 17200; null means all passed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
    class MDFe17200Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string condicionalValue;  // Linha que deveria ser a anterior
            string missingTags;
            string line;
            string condicionalField = "17200";
            string missingField = "<vag>";
            string missingfather = "17000";
            string msgMissing = string.Format(InterpreterHelper.msgMissingFather, missingfather);

            // A missing parent, or a LineNumber other than 17000, returns an error at ActualLine +
            // 1, so 6 when ActualLine is 5.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(missingfather))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty, msgMissing);
            }

            condicionalValue = "17100;17200"; // Linhas que deveria ser a anterior
            line = "17100";
            missingTags = InterpreterHelper.msgFailedLinePrevious + line;
            // A Previous of "17200" is at index 6 of "17100;17200", so repeated 17200 entries
            // pass. This test only runs on ActualLine 2.
            if (condicionalValue.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
            {
                return new TransformError(ctx.ActualLine, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            condicionalValue = "17200;18000"; // Linhas que deveria ser a próxima
            line = "18000";
            missingTags = InterpreterHelper.msgFailedLineNext + line;
            // "18000" is found at index 6 of "17200;18000". An empty Next gives IndexOf 0, so
            // IsNullOrEmpty is needed to reject it.
            if (condicionalValue.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            return null;
        }
    }
}
