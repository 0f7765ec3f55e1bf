/*
 * Checks where a 15000 entry (<aereo>) may sit while the text is converted to XML. The context's
 * parent node must be 13900. When ActualLine is 2, the previous code must be 13900. The next code
 * must be 18000. The first failing test returns a TransformError tagged 15000; null means all
 * three tests passed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
    class MDFe15000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string condicionalValue;  // Linha que deveria ser a anterior
            string missingTags;
            string line;
            string condicionalField = "15000";
            string missingField = "<aereo>";
            string missingfather = "13900";
            string msgMissing = string.Format(InterpreterHelper.msgMissingFather, missingfather);
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(missingfather))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty, msgMissing);
            }

            // The parent code is reused as the single allowed previous code. This test runs only
            // when ActualLine is 2 and reports that line.
            condicionalValue = missingfather; // Linhas que deveria ser a anterior
            line = missingfather; 
            missingTags = InterpreterHelper.msgFailedLinePrevious + line;
            if (condicionalValue.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
            {
                return new TransformError(ctx.ActualLine, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            condicionalValue = "18000"; // Linhas que deveria ser a próxima
            line = "18000";
            missingTags = InterpreterHelper.msgFailedLineNext + line;
            // Only "18000" passes, at index 0. An empty Next would also give index 0, so
            // IsNullOrEmpty is what turns it into an error.
            if (condicionalValue.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            return null;
        }
    }
}
