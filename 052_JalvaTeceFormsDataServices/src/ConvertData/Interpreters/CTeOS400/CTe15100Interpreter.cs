/*
 * Validates the 15100 <infServico> line under 15000. It must follow 15000 directly and be followed
 * by one of eleven lines, including its own child 15110. Check returns null when the parent,
 * previous and next rules pass, and otherwise a TransformError naming the first failure.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtData;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    /// <summary>
    /// Interpretador do infServico
    /// </summary>
    internal class CTe15100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "15100";
            string xmlnode = "<infServico>";
            string father = "15000";

            // The node must have a parent, and that parent's line number must equal 15000.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", string.Format(InterpreterHelper.msgMissingFather, father));
            }

            //Regras anteriores 
            string previousChoices = "15000";
            string expectedChoices = "15000";

            // Only 15000 is accepted directly before this line.
            if (previousChoices.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", InterpreterHelper.msgFailedLinePrevious + previousChoices);
            }

            //Regras posteriores
            previousChoices = "10000;15110;15200;15300;15400;22000;23000;25500;26000;50000;61000";
            expectedChoices = "10000;25500;26000";

            // The follower list includes 15110 and the other 15xxx siblings. A missing Next fails,
            // and the message names only 10000, 25500 and 26000.
            if (previousChoices.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", InterpreterHelper.msgFailedLineNext + expectedChoices);
            }

            return null;

        }
    }
}
