/*
 * Checks where a 15280 line, the <infUnidCarga> record, may sit in the flat text. The rules are
 * its parent node, the line before it and the line after it. Check tries them in that order and
 * returns a TransformError for the first rule that fails, so later rules are skipped. It returns
 * null when the line fits. The parent must be 15270, the previous line one of 15270, 15280 or
 * 15282, and the next line one of 15270, 15280, 15282, 15300 or 15900.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe15280Interpreter : AbstractInterpreter
    {
        public override JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "15280";
            string nodeName = "<infUnidCarga>";
            string listOfPossiblePreviousLine;

            string liNumParent = "15270";

            //Validar se o nivel acima é o esperado
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(liNumParent))
            {
                // A null Parent, meaning a top-level node, fails just like a parent with another
                // LineNumber. liNumParent is parsed with Convert.ToInt32 so that "15270" compares
                // with the int 15270. The reported position is ActualLine + 1, so ActualLine 41 is
                // reported as 42.
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "",
                    String.Format(InterpreterHelper.msgMissingFather, liNumParent));
            }


            listOfPossiblePreviousLine = "15270;15280;15282";
            liNumParent = "15210";
            // Previous is looked up as a substring of the semicolon-joined list, so "15282" is
            // found at index 12. An empty Previous gives IndexOf 0 and passes.
            if (listOfPossiblePreviousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLinePrevious + liNumParent);
            }

            listOfPossiblePreviousLine = "15270;15280;15282;15300;15900";
            // liNumParent is reused only as the code appended to the next-line message.
            liNumParent = "15900";
            // An empty Next is rejected by the IsNullOrEmpty test, since IndexOf alone would
            // return 0 for it. A following 15300 or 15900 line lets the record close its group.
            if (listOfPossiblePreviousLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLineNext + liNumParent);
            }

            return null;
        }
    }
}
