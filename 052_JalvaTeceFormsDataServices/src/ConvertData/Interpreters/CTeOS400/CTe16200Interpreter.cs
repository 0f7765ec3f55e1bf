/*
 * Validates the 16200 <veic> line, the child of 16000. It requires a 16000 parent and 16000
 * directly before it. The next line must be in a nine-entry list that includes its child 16400,
 * and this next-line check uses the optional-next message. Check returns null when the checks pass
 * and a TransformError for the first that fails.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtData;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    /// <summary>
    /// Interpretador do veic
    /// </summary>
    internal class CTe16200Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "16200";
            string xmlnode = "<veic>";
            string father = "16000";

            // Fails when there is no parent or when the parent's line number is not 16000.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", string.Format(InterpreterHelper.msgMissingFather, father));
            }

            //Regras anteriores 
            string previousChoices = "16000";

            // 16000 is the only accepted predecessor, tested by substring search.
            if (previousChoices.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", InterpreterHelper.msgFailedLinePrevious + previousChoices);
            }

            //Regras posteriores
            previousChoices = "10000;16400;17000;22000;23000;25500;26000;50000;61000";

            // As in 16000, there is no IsNullOrEmpty test here. A Next not found in the list fails
            // with msgFailedLineOptionalNext, which carries no list of expected lines.
            if (previousChoices.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;

        }
    }
}
