/*
 * Validates the 15110 <infQ> line, a child of 15100. It must sit under a 15100 parent and come
 * directly after 15100. It must also be followed by one of nine lines, starting with the 15200 to
 * 15400 siblings. Check returns null when all three rules pass and a TransformError for the first
 * that fails.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtData;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    /// <summary>
    /// Interpretador do infQ
    /// </summary>
    internal class CTe15110Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "15110";
            string xmlnode = "<infQ>";
            string father = "15100";

            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", string.Format(InterpreterHelper.msgMissingFather, father));
            }

            //Regras anteriores 
            string previousChoices = "15100";
            string expectedChoices = "15100";

            // 15100 is the only accepted previous line.
            if (previousChoices.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", InterpreterHelper.msgFailedLinePrevious + previousChoices);
            }

            //Regras posteriores
            previousChoices = "15200;15300;15400;22000;23000;25500;26000;50000;61000";
            expectedChoices = "25500";

            // Next must be non-empty and in the nine-line list, but the error message offers only
            // 25500 as the expected line.
            if (previousChoices.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", InterpreterHelper.msgFailedLineNext + expectedChoices);
            }

            return null;

        }
    }
}
