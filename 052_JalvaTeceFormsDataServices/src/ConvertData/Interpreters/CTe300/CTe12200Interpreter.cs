/*
 * Validates a 12200 record during text-to-XML conversion by running three checks in order and
 * returning the first failure as a TransformError, or null when all pass. The checks are: at most
 * one 12200 line, a preceding line of type 12010 or 12110, and a following line of type 12210.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    class CTe12200Interpreter : AbstractInterpreter
    {
        #region implement Check method
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
           
            const string LINE_TYPE = "12200";
            const string FIELD = "<exped>";
            //Verificar se tem mais de uma repeticao
            if (ctx.CountLine(LINE_TYPE) > 1)
            {
                // The reported position is ActualLine plus one, so an ActualLine of 4 is reported
                // as 5. A count of zero or one passes this check.
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, string.Format(InterpreterHelper.msgRepetLineCte, LINE_TYPE));
            }

            //verifica ordem com linha antecessora
            string previousLines = "12010;12110";
            string currentLine = "12010";
            // Membership is a substring search in the semicolon-joined list, so an empty Previous
            // gives IndexOf 0 and passes.
            if (previousLines.IndexOf(ctx.Previous) < 0)
            {
                // The message appends currentLine, which holds 12010 rather than the whole
                // accepted list.
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, InterpreterHelper.msgFailedLinePrevious + currentLine);
            }

            //verifica ordem com linha posterior (caso seja a ultima de uma sequencia, considera o proximo tipo de registro possivel)
            string nextLines = "12210";
            currentLine = nextLines;
            // IndexOf of an empty string returns 0, so the IsNullOrEmpty test is what rejects a
            // 12200 that has no following line.
            if ((nextLines.IndexOf(ctx.Next) < 0) || (string.IsNullOrEmpty(ctx.Next)))
            {
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, InterpreterHelper.msgFailedLineNext + currentLine);
            }

            return null;
        }
        #endregion
    }
}
