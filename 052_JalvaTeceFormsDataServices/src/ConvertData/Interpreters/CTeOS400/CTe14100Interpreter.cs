/*
 * Validates the 14100 <ICMS00> line. The line must sit under a 14000 parent, come directly after
 * 14000, and be followed by a line from a fixed list. Check returns null when all three hold, and
 * otherwise a TransformError for the first one that fails.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtData;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    /// <summary>
    /// Interpretador do ICMS00
    /// </summary>
    internal class CTe14100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "14100";
            string xmlnode = "<ICMS00>";
            string father = "14000";

            // The father test fails when the node has no parent or when the parent's line number
            // differs from 14000; the father string is converted to an integer with
            // Convert.ToInt32 for the comparison.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", string.Format(InterpreterHelper.msgMissingFather, father));
            }

            //Regras anteriores 
            string previousChoices = "14000";
            string expectedChoices = "14000";

            // Only 14000 is accepted as the previous line, matched as a substring of the list.
            if (previousChoices.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", InterpreterHelper.msgFailedLinePrevious + previousChoices);
            }

            //Regras posteriores
            previousChoices = "14300;14400;14500;15000;23000;25500;26000;50000;61000";
            expectedChoices = "15000;25500;26000";

            // The next line must be present and must appear in the nine-line list, although the
            // error message names only 15000, 25500 and 26000.
            if (previousChoices.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", InterpreterHelper.msgFailedLineNext + expectedChoices);
            }

            return null;

        }
    }
}
