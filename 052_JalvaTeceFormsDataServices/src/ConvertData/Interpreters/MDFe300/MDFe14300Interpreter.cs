/*
 * Checks where a 14300 entry (<veicReboque>) may sit while the text is converted to XML. The
 * context's parent node must be 14000. When ActualLine is 2, the previous code must be 14220,
 * 14300 or 14310. The next code must be one of 14300, 14310, 14400 or 18000. Tests run in that
 * order, and the first failure becomes the TransformError returned; null means none failed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
    class MDFe14300Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string condicionalValue;  // Linha que deveria ser a anterior
            string missingTags;
            string line;
            string condicionalField = "14300";
            string missingField = "<veicReboque>";
            string missingfather = "14000";
            string msgMissing = string.Format(InterpreterHelper.msgMissingFather, missingfather);

            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(missingfather))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty, msgMissing);
            }

            condicionalValue = "14220;14300;14310"; // Linhas que deveria ser a anterior
            line = "14220";
            missingTags = InterpreterHelper.msgFailedLinePrevious + line;
            // A Previous of "14310" is at index 12 of "14220;14300;14310" and passes. The test is
            // skipped unless ActualLine equals 2.
            if (condicionalValue.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
            {
                return new TransformError(ctx.ActualLine, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            condicionalValue = "14300;14310;14400;18000"; // Linhas que deveria ser a próxima
            line = "18000";
            missingTags = InterpreterHelper.msgFailedLineNext + line;
            // "14400" is found at index 12 of the next list. IsNullOrEmpty is needed because an
            // empty Next yields IndexOf 0 and would otherwise pass.
            if (condicionalValue.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, condicionalField, missingField, string.Empty,
                             missingTags);
            }

            return null;
        }
    }
}
