/*
 * Checks where a 14310 entry (<prop>) may sit while the text is converted to XML. The context's
 * parent node must be 14300. When ActualLine is 2, the previous code must be 14300. The next code
 * must be 14300, 14400 or 18000. The first failing test returns a TransformError tagged 14310;
 * null means every test passed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
    class MDFe14310Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string condicionalValue;  // Linha que deveria ser a anterior
            string missingTags;
            string line;
            string condicionalField = "14310";
            string missingField = "<prop>";
            string missingfather = "14300";
            string msgMissing = string.Format(InterpreterHelper.msgMissingFather, missingfather);

            // A null parent, or a LineNumber other than 14300, returns an error naming ActualLine
            // + 1, so 4 when ActualLine is 3.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(missingfather))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty, msgMissing);
            }

            // The parent code doubles as the only allowed previous code and as the code in the
            // message. The test only runs when ActualLine is 2.
            condicionalValue = missingfather; // Linhas que deveria ser a anterior
            line = missingfather; 
            missingTags = InterpreterHelper.msgFailedLinePrevious + line;
            if (condicionalValue.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
            {
                return new TransformError(ctx.ActualLine, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            condicionalValue = "14300;14400;18000"; // Linhas que deveria ser a próxima
            line = "18000";
            missingTags = InterpreterHelper.msgFailedLineNext + line;
            // "18000" is found at index 12 of "14300;14400;18000" and passes. An empty Next gives
            // index 0 and is rejected only by IsNullOrEmpty.
            if (condicionalValue.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            return null;
        }
    }
}
