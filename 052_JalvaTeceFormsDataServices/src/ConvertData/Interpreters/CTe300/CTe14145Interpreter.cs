/*
 * Validates a 14145 record and returns the first failed check as a TransformError, or null. It
 * must hang under a 14000 node, directly follow a 14000 line, and be followed by 14300, 14400,
 * 15000, 23000 or 25000. Whether it is the only child type under 14000 is decided in the 14000
 * check, not here.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    class CTe14145Interpreter : AbstractInterpreter
    {
        #region implement Check method
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string LINE_TYPE = "14145";
            const string FIELD = "<ICMS45>";
            const string PARENT_LINE_TYPE = "14000";

            //Verificar se linha atual tem linha pai
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(PARENT_LINE_TYPE))
            {
                // Parent is null-tested before LineNumber is read. PARENT_LINE_TYPE is compared as
                // the integer 14000.
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, string.Format(InterpreterHelper.msgMissingFather, PARENT_LINE_TYPE));
            }

            //verifica ordem com linha antecessora
            string previousLines = "14000";
            string currentLine = previousLines;
            // Substring search over previousLines; only 14000 matches, and an empty Previous gives
            // IndexOf 0.
            if (previousLines.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, InterpreterHelper.msgFailedLinePrevious + previousLines);
            }

            //verifica ordem com linha posterior (caso seja a ultima de uma sequencia, considera o proximo tipo de registro possivel)
            string nextLines = "14300;14400;15000;23000;25000";
            // The message names 15000, 23000 and 25000, not 14300 or 14400, though both of those
            // pass.
            currentLine = "15000;23000;25000";
            // An empty Next returns 0 from IndexOf, so IsNullOrEmpty is the test that fails it.
            if ((nextLines.IndexOf(ctx.Next) < 0) || (string.IsNullOrEmpty(ctx.Next)))
            {
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, InterpreterHelper.msgFailedLineNext + currentLine);
            }

            return null;
        }
        #endregion
    }
}
