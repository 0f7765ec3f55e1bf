/*
 * Checks where a 17000 entry (<ferrov>) may sit while the text is converted to XML. The context's
 * parent node must be 13900. When ActualLine is 2, the previous code must be 13900. The next code
 * must be 17100. Tests run in that order, and the first failure returns a TransformError tagged
 * 17000; null means all three passed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
    class MDFe17000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string condicionalValue;  // Linha que deveria ser a anterior
            string missingTags;
            string line;
            string condicionalField = "17000";
            string missingField = "<ferrov>";
            string missingfather = "13900";
            string msgMissing = string.Format(InterpreterHelper.msgMissingFather, missingfather);

            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(missingfather))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty, msgMissing);
            }

            // The parent code is the single accepted previous code and is also the code the
            // message names. This test only runs on ActualLine 2.
            condicionalValue = missingfather; // Linhas que deveria ser a anterior
            line = missingfather; 
            missingTags = InterpreterHelper.msgFailedLinePrevious + line;
            if (condicionalValue.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
            {
                return new TransformError(ctx.ActualLine, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            condicionalValue = "17100"; // Linhas que deveria ser a próxima
            line = "17100";
            missingTags = InterpreterHelper.msgFailedLineNext + line;
            // Only "17100" passes, found at index 0. An empty Next also gives index 0, which is
            // why IsNullOrEmpty must stay in the condition.
            if (condicionalValue.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            return null;
        }
    }
}
