/*
 * Validates a 13000 record only by its neighbours, returning the first failure as a
 * TransformError, or null. The preceding line must be 12010, 12110, 12210, 12310 or 12410, and the
 * following line must be 13110 or 14000. There is no parent or repetition check.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    class CTe13000Interpreter : AbstractInterpreter
    {
        #region implement Check method
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string LINE_TYPE = "13000";
            const string FIELD = "<vPrest>";

            //verifica ordem com linha antecessora
            string previousLines = "12010;12110;12210;12310;12410";
            string currentLine = "12010";
            // Substring search in the semicolon list; an empty Previous gives IndexOf 0 and
            // passes.
            if (previousLines.IndexOf(ctx.Previous) < 0)
            {
                // The message appends 12010 only, not the five accepted types.
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, InterpreterHelper.msgFailedLinePrevious + currentLine);
            }

            //verifica ordem com linha posterior (caso seja a ultima de uma sequencia, considera o proximo tipo de registro possivel)
            string nextLines = "13110;14000";
            currentLine = "14000";
            // The message names 14000 only, and IsNullOrEmpty rejects a 13000 with no following
            // line.
            if ((nextLines.IndexOf(ctx.Next) < 0) || (string.IsNullOrEmpty(ctx.Next)))
            {
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, InterpreterHelper.msgFailedLineNext + currentLine);
            }

            return null;
        }
        #endregion
    }
}
