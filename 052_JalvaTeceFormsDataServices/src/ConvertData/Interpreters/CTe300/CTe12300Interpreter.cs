/*
 * Validates a 12300 record with checks in a fixed order, returning the first failure as a
 * TransformError or null on success. There may be at most one 12300 line. The preceding line must
 * be 12010, 12110 or 12210, and the following line must be 12310.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    class CTe12300Interpreter : AbstractInterpreter
    {
        #region implement Check method
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
           
            const string LINE_TYPE = "12300";
            const string FIELD = "<receb>";
            //Verificar se tem mais de uma repeticao
            if (ctx.CountLine(LINE_TYPE) > 1)
            {
                // The error position is ActualLine plus one. Any count above 1 fails, so a second
                // 12300 anywhere in the context is rejected.
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, string.Format(InterpreterHelper.msgRepetLineCte, LINE_TYPE));
            }

            //verifica ordem com linha antecessora
            string previousLines = "12010;12110;12210";
            string currentLine = "12010";
            // Accepted types are found by substring search in the semicolon list; an empty
            // Previous matches at index 0.
            if (previousLines.IndexOf(ctx.Previous) < 0)
            {
                // This message lists all of previousLines. currentLine is only used after it is
                // reassigned for the next-line check.
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, InterpreterHelper.msgFailedLinePrevious + previousLines);
            }

            //verifica ordem com linha posterior (caso seja a ultima de uma sequencia, considera o proximo tipo de registro possivel)
            string nextLines = "12310";
            currentLine = nextLines;
            // The IsNullOrEmpty test rejects a 12300 that ends the input, since IndexOf of an
            // empty string returns 0.
            if ((nextLines.IndexOf(ctx.Next) < 0) || (string.IsNullOrEmpty(ctx.Next)))
            {
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, InterpreterHelper.msgFailedLineNext + currentLine);
            }

            return null;
        }
        #endregion
    }
}
