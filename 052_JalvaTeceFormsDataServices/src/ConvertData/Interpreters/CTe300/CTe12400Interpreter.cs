/*
 * Validates a 12400 record, stopping at the first failure and returning it as a TransformError, or
 * null when every check passes. The tree parent must be an 11000 node. The preceding line may be
 * any of 12010, 12110, 12210 or 12310, and the following line must be 12410. Unlike 12200 and
 * 12300, no repetition count is checked.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    class CTe12400Interpreter : AbstractInterpreter
    {
        #region implement Check method
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string LINE_TYPE = "12400";
            const string FIELD = "<dest>";
            const string PARENT_LINE_TYPE = "11000";

            //Verificar se linha atual tem linha pai
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(PARENT_LINE_TYPE))
            {
                // The parent is compared by line type against 11000, not against the line that
                // directly precedes it, so the tree link and the ordering are checked separately.
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, string.Format(InterpreterHelper.msgMissingFather, PARENT_LINE_TYPE));
            }

            //verifica ordem com linha antecessora
            string previousLines = "12010;12110;12210;12310";
            string currentLine = "12010";
            // Membership is a substring search, and an empty Previous passes because IndexOf
            // returns 0.
            if (previousLines.IndexOf(ctx.Previous) < 0)
            {
                // The message appends currentLine, which is 12010, not the full list of four
                // accepted types.
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, InterpreterHelper.msgFailedLinePrevious + currentLine);
            }

            //verifica ordem com linha posterior (caso seja a ultima de uma sequencia, considera o proximo tipo de registro possivel)
            string nextLines = "12410";
            currentLine = nextLines;
            // The IsNullOrEmpty condition rejects a 12400 with no following line.
            if ((nextLines.IndexOf(ctx.Next) < 0) || (string.IsNullOrEmpty(ctx.Next)))
            {
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, InterpreterHelper.msgFailedLineNext + currentLine);
            }

            return null;
        }
        #endregion
    }
}
