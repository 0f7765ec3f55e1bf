/*
 * Checks placement of a 17100 line, the <natCarga> record. It must be a child of the 17000 node
 * and come straight after the 17000 line. It may be followed by 17110 or 17200. The first failing
 * rule returns a TransformError, and null means the line passed all three.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe17100Interpreter : AbstractInterpreter
    {
        public override JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "17100";
            string nodeName = "<natCarga>";
            string listOfPossiblePreviousLine;

            string liNumParent = "17000";

            //Validar se o nivel acima é o esperado
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(liNumParent))
            {
                // The parent test compares the int LineNumber with 17000, parsed from liNumParent.
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "",
                    String.Format(InterpreterHelper.msgMissingFather, liNumParent));
            }


            listOfPossiblePreviousLine = "17000";
            liNumParent = "17000";
            // Only the 17000 line is accepted before it. An empty Previous yields index 0 and
            // passes.
            if (listOfPossiblePreviousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLinePrevious + liNumParent);
            }

            listOfPossiblePreviousLine = "17110;17200";
            liNumParent = "17200";
            // There is no IsNullOrEmpty test, so an empty Next passes. Otherwise Next must be
            // 17110, at index 0, or 17200, at index 6.
            if (listOfPossiblePreviousLine.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLineNext + liNumParent);
            }

            return null;
        }
    }
}
