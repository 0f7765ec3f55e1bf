/*
 * Checks placement of a 15322 line, the <idDocAntEle> record. It mirrors the 15321 check with
 * 15322 in place of 15321. Its parent must be 15320, the line before it 15320 or 15322, and the
 * line after it 15310, 15320, 15322 or 15900. The first failing rule is returned as a
 * TransformError and null means the line fits.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe15322Interpreter : AbstractInterpreter
    {
        public override JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "15322";
            string nodeName = "<idDocAntEle>";
            string listOfPossiblePreviousLine;

            string liNumParent = "15320";

            //Validar se o nivel acima é o esperado
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(liNumParent))
            {
                // The error reports ActualLine + 1 and formats the expected parent 15320 into
                // msgMissingFather.
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "",
                    String.Format(InterpreterHelper.msgMissingFather, liNumParent));
            }


            // A 15322 may repeat, but it is not accepted right after a 15321 line.
            listOfPossiblePreviousLine = "15320;15322";
            liNumParent = "15320";
            if (listOfPossiblePreviousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLinePrevious + liNumParent);
            }

            listOfPossiblePreviousLine = "15310;15320;15322;15900";
            liNumParent = "15900";
            // Next is looked up by substring in the list. For example, "15900" is found at index
            // 18, and an empty Next fails through the IsNullOrEmpty test.
            if (listOfPossiblePreviousLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLineNext + liNumParent);
            }

            return null;
        }
    }
}
