/*
 * Validates a 12410 record and returns the first failed check as a TransformError, or null on
 * success. Its node must have a 12400 parent, the line before must be 12400, and the only accepted
 * following line is 13000. A 12410 that ends the input is therefore always rejected.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    class CTe12410Interpreter : AbstractInterpreter
    {
        #region implement Check method
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string LINE_TYPE = "12410";
            const string FIELD = "<enderDest>";
            const string PARENT_LINE_TYPE = "12400";

            //Verificar se linha atual tem linha pai
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(PARENT_LINE_TYPE))
            {
                // Parent is null-checked before LineNumber is read, and the constant is converted
                // to the integer 12400 for the comparison.
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, string.Format(InterpreterHelper.msgMissingFather, PARENT_LINE_TYPE));
            }

            //verifica ordem com linha antecessora
            string previousLines = "12400";
            string currentLine = previousLines;
            // An empty Previous passes, because IndexOf of an empty string returns 0.
            if (previousLines.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, InterpreterHelper.msgFailedLinePrevious + previousLines);
            }

            //verifica ordem com linha posterior (caso seja a ultima de uma sequencia, considera o proximo tipo de registro possivel)
            string nextLines = "13000";
            // currentLine equals nextLines here, so the failure message names 13000 exactly.
            currentLine = "13000";
            // IndexOf of an empty string is 0, so the IsNullOrEmpty test is what catches a missing
            // next line.
            if ((nextLines.IndexOf(ctx.Next) < 0) || (string.IsNullOrEmpty(ctx.Next)))
            {
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, InterpreterHelper.msgFailedLineNext + currentLine);
            }

            return null;
        }
        #endregion
    }
}
