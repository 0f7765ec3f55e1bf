/*
 * Validates the 16400 <prop> line, the child of 16200. It requires a 16200 parent and 16200
 * directly before it. The next line is checked against eight lines, from 10000 to 61000, and a
 * failure reports the optional-next message. Check returns null when all checks pass and a
 * TransformError otherwise.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtData;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    /// <summary>
    /// Interpretador do prop
    /// </summary>
    internal class CTe16400Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "16400";
            string xmlnode = "<prop>";
            string father = "16200";

            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", string.Format(InterpreterHelper.msgMissingFather, father));
            }

            //Regras anteriores 
            string previousChoices = "16200";

            // Only 16200 may come directly before this line.
            if (previousChoices.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", InterpreterHelper.msgFailedLinePrevious + previousChoices);
            }

            //Regras posteriores
            previousChoices = "10000;17000;22000;23000;25500;26000;50000;61000";

            // The eight accepted followers hold no 16xxx line, so 16400 cannot follow itself. A
            // failure returns msgFailedLineOptionalNext without a list of expected lines.
            if (previousChoices.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
