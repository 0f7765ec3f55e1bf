/*
 * Validates a 12310 record, returning the first failed check as a TransformError or null. It must
 * be a child of a 12300 node, must directly follow a 12300 line, and must be followed by 12400 or
 * 13000. The tree check and the ordering checks look at different links, so both are needed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    class CTe12310Interpreter : AbstractInterpreter
    {
        #region implement Check method
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string LINE_TYPE = "12310";
            const string FIELD = "<enderReceb>";
            const string PARENT_LINE_TYPE = "12300";

            //Verificar se linha atual tem linha pai
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(PARENT_LINE_TYPE))
            {
                // The null check on Parent runs before LineNumber is read, thanks to short-circuit
                // evaluation. PARENT_LINE_TYPE becomes the integer 12300 for the comparison.
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, string.Format(InterpreterHelper.msgMissingFather, PARENT_LINE_TYPE));
            }

            //verifica ordem com linha antecessora
            string previousLines = "12300";
            string currentLine = previousLines;
            // An empty Previous yields IndexOf 0 and so passes this test.
            if (previousLines.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, InterpreterHelper.msgFailedLinePrevious + previousLines);
            }

            //verifica ordem com linha posterior (caso seja a ultima de uma sequencia, considera o proximo tipo de registro possivel)
            string nextLines = "12400;13000";
            // The failure message names only 13000, even though 12400 is also accepted.
            currentLine = "13000";
            // A missing next line is rejected by IsNullOrEmpty, because IndexOf of an empty string
            // is 0.
            if ((nextLines.IndexOf(ctx.Next) < 0) || (string.IsNullOrEmpty(ctx.Next)))
            {
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, InterpreterHelper.msgFailedLineNext + currentLine);
            }

            return null;
        }
        #endregion
    }
}
