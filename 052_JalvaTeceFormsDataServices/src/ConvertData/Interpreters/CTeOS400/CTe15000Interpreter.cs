/*
 * Validates the 15000 <infCTeNorm> line. Unlike the 14xxx lines, its parent must be 11000, and it
 * may follow any of the nine lines from 14100 to 14500. It must be followed by one of eleven
 * listed lines. Check returns null when all of that holds, and a TransformError for the first rule
 * broken otherwise.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtData;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    /// <summary>
    /// Interpretador do infCTeNorm
    /// </summary>
    internal class CTe15000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "15000";
            string xmlnode = "<infCTeNorm>";
            string father = "11000";

            // The father here is 11000, so 15000 is a sibling of 14000 under that parent, not a
            // child of it.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", string.Format(InterpreterHelper.msgMissingFather, father));
            }

            //Regras anteriores 
            string previousChoices = "14100;14120;14145;14190;14200;14210;14300;14400;14500";
            string expectedChoices = "14100;14120;14145;14190;14200;14210";

            // The accepted list has nine lines, but the error appends expectedChoices, which names
            // only the six ICMS lines and leaves out 14300, 14400 and 14500.
            if (previousChoices.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", InterpreterHelper.msgFailedLinePrevious + expectedChoices);
            }

            //Regras posteriores
            previousChoices = "10000;15100;15200;15300;15400;22000;23000;25500;26000;50000;61000";
            expectedChoices = "10000;25500;26000";

            // Next must be present and among the eleven followers, while the error names only
            // 10000, 25500 and 26000.
            if (previousChoices.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", InterpreterHelper.msgFailedLineNext + expectedChoices);
            }

            return null;

        }
    }
}
