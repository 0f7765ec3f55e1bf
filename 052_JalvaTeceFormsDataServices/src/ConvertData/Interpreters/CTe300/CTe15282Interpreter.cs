/*
 * Checks placement of a 15282 line, the <lacUnidCarga> record. It must be a child of a 15280 node
 * and come right after a 15280 or another 15282. The line after it must be one of 15270, 15280,
 * 15282, 15300 or 15900. The first failing rule is returned as a TransformError and null means the
 * line fits. The next-line list matches that of 15280, so a run of 15282 lines can end wherever
 * 15280 itself could end.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe15282Interpreter : AbstractInterpreter
    {
        public override JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "15282";
            string nodeName = "<lacUnidCarga>";
            string listOfPossiblePreviousLine;

            string liNumParent = "15280";

            //Validar se o nivel acima é o esperado
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(liNumParent))
            {
                // The error carries ActualLine + 1 together with the expected parent code
                // formatted into msgMissingFather.
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "",
                    String.Format(InterpreterHelper.msgMissingFather, liNumParent));
            }


            listOfPossiblePreviousLine = "15280;15282";
            liNumParent = "15280";
            // The accepted lines are the 15280 parent itself or an earlier 15282 sibling, so
            // several 15282 lines may repeat under one 15280.
            if (listOfPossiblePreviousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLinePrevious + liNumParent);
            }

            listOfPossiblePreviousLine = "15270;15280;15282;15300;15900";
            liNumParent = "15900";
            // Next must be non-empty and appear in the list. For example, Next "15900" is found at
            // index 24 and passes, while an empty Next fails through IsNullOrEmpty.
            if (listOfPossiblePreviousLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLineNext + liNumParent);
            }

            return null;
        }
    }
}
