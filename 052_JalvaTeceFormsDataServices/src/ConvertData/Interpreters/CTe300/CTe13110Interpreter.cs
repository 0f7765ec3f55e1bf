/*
 * Validates a 13110 record: its node must sit under a 13000 parent, the line before must be 13000
 * or another 13110, and the line after must be 13110 or 14000. Because each check accepts 13110 on
 * both sides, a run such as 13000, 13110, 13110, 14000 passes for every 13110 in it.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    class CTe13110Interpreter : AbstractInterpreter
    {
        #region implement Check method
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string LINE_TYPE = "13110";
            const string FIELD = "<comp>";
            const string PARENT_LINE_TYPE = "13000";

            //Verificar se linha atual tem linha pai
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(PARENT_LINE_TYPE))
            {
                // Parent is null-checked first, and "13000" is compared as the integer 13000 after
                // Convert.ToInt32.
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, string.Format(InterpreterHelper.msgMissingFather, PARENT_LINE_TYPE));
            }

            //verifica ordem com linha antecessora
            string previousLines = "13000;13110";
            string currentLine = "13000";
            // An empty Previous passes, since IndexOf returns 0 for it.
            if (previousLines.IndexOf(ctx.Previous) < 0)
            {
                // The message appends only 13000, although 13110 is also accepted as a
                // predecessor.
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, InterpreterHelper.msgFailedLinePrevious + currentLine);
            }

            //verifica ordem com linha posterior (caso seja a ultima de uma sequencia, considera o proximo tipo de registro possivel)
            string nextLines = "13110;14000";
            currentLine = "14000";
            // IsNullOrEmpty rejects a 13110 that ends the input, and the failure text names only
            // 14000.
            if ((nextLines.IndexOf(ctx.Next) < 0) || (string.IsNullOrEmpty(ctx.Next)))
            {
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, InterpreterHelper.msgFailedLineNext + currentLine);
            }

            return null;
        }
        #endregion
    }
}
