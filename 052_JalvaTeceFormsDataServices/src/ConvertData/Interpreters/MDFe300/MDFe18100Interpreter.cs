/*
 * Checks where an 18100 entry (<infMunDescarga>) may sit while the text is converted to XML, using
 * only the previous and next codes. When ActualLine is 2, the previous code must be 18000 or
 * 18100. Then the next code is tested against a list ending in 19000. The first failure returns a
 * TransformError tagged 18100; null means both tests passed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
    class MDFe18100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string condicionalValue;  // Linha que deveria ser a anterior
            string missingTags;
            string line;
            string condicionalField = "18100";
            string missingField = "<infMunDescarga>";
            // No parent-node test runs here. The full allowed list is reused as the code shown in
            // the message, so the message reads "18000;18100".
            condicionalValue = "18000;18100"; // Linhas que deveria ser a anterior
            line = condicionalValue;
            missingTags = InterpreterHelper.msgFailedLinePrevious + line;
            if (condicionalValue.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
            {
                return new TransformError(ctx.ActualLine, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            condicionalValue = "18100;18110;18120;18130;18150;18500;18700;19000"; // Linhas que deveria ser a próxima
            line = "19000";
            missingTags = InterpreterHelper.msgFailedLineNext + line;
            // "19000" is found at index 42, the last of the eight codes, and passes. An empty Next
            // gives index 0, so IsNullOrEmpty is what rejects it, reported at ActualLine + 1.
            if (condicionalValue.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            return null;
        }
    }
}
