/*
 * Checks placement of a 15300 line, the <docAnt> record. It must hang directly under a 15000 node.
 * It may follow the 15110 line or any of the listed 152xx lines that close the preceding groups.
 * It must be followed at once by a 15310 line. Each failed rule returns a TransformError naming
 * 15300 and <docAnt>, and the rules are tried in order.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe15300Interpreter : AbstractInterpreter
    {
        public override JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "15300";
            string nodeName = "<docAnt>";
            string listOfPossiblePreviousLine;

            string liNumParent = "15000";

            //Validar se o nivel acima é o esperado
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(liNumParent))
            {
                // If Parent is null or its LineNumber differs from 15000, the result is this
                // error, with ActualLine + 1 as the position.
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "",
                    String.Format(InterpreterHelper.msgMissingFather, liNumParent));
            }


            // Each code here is a line after which a 15300 may begin. The list ends with 15280 and
            // 15282, the same codes the 15280 and 15282 checks allow right before a 15300.
            listOfPossiblePreviousLine = "15110;15210;15212;15214;15216;15218;15220;15222;15240;15242;15244;15246;15248;15250;15252;15270;15272;15274;15276;15278;15280;15282";
            // Only the code appended to the message changes. The list above holds the actual rule.
            liNumParent = "15110";
            if (listOfPossiblePreviousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLinePrevious + liNumParent);
            }

            liNumParent = "15310";
            // The single code "15310" serves as the search list. A 15300 therefore needs a
            // following 15310, and an empty Next fails through IsNullOrEmpty.
            if (liNumParent.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLineNext + liNumParent);
            }

            return null;
        }
    }
}
