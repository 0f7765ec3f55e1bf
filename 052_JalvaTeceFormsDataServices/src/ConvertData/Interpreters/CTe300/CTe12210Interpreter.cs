/*
 * Validates a 12210 record and returns the first failing check as a TransformError, or null. Its
 * tree node must sit under a 12200 parent. The line before it must be 12200, and the line after it
 * must be 12300, 12400 or 13000. No repetition count is checked here.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    class CTe12210Interpreter : AbstractInterpreter
    {
        #region implement Check method
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string LINE_TYPE = "12210";
            const string FIELD = "<enderExped>";
            const string PARENT_LINE_TYPE = "12200";

            //Verificar se linha atual tem linha pai
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(PARENT_LINE_TYPE))
            {
                // Parent is tested for null first, so the short-circuiting || never reads
                // LineNumber on a missing parent. The constant is parsed with Convert.ToInt32, so
                // "12200" is compared as the integer 12200.
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, string.Format(InterpreterHelper.msgMissingFather, PARENT_LINE_TYPE));
            }

            //verifica ordem com linha antecessora
            string previousLines = "12200";
            string currentLine = previousLines;
            if (previousLines.IndexOf(ctx.Previous) < 0)
            {
                // An empty Previous passes, because IndexOf of an empty string is 0.
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, InterpreterHelper.msgFailedLinePrevious + previousLines);
            }

            //verifica ordem com linha posterior (caso seja a ultima de uma sequencia, considera o proximo tipo de registro possivel)
            string nextLines = "12300;12400;13000";
            // Only 13000 is named in the failure text, although 12300 and 12400 are accepted as
            // well.
            currentLine = "13000";
            // An empty Next is caught by the IsNullOrEmpty test, since IndexOf alone would return
            // 0 for it.
            if ((nextLines.IndexOf(ctx.Next) < 0) || (string.IsNullOrEmpty(ctx.Next)))
            {
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, InterpreterHelper.msgFailedLineNext + currentLine);
            }

            return null;
        }
        #endregion
    }
}
