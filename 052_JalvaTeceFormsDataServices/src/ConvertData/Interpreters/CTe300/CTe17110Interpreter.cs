/*
 * Checks placement of a 17110 line, also named <natCarga> here. Its parent must be the 17100 node.
 * It must follow the 17100 line or another 17110, and the line after it may be 17110 or 17200. The
 * first failing rule returns a TransformError and success returns null.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe17110Interpreter : AbstractInterpreter
    {
        public override JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "17110";
            string nodeName = "<natCarga>";
            string listOfPossiblePreviousLine;

            string liNumParent = "17100";

            //Validar se o nivel acima é o esperado
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(liNumParent))
            {
                // Parent must be 17100. A null Parent is caught before LineNumber is read.
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "",
                    String.Format(InterpreterHelper.msgMissingFather, liNumParent));
            }


            // Accepting 17110 lets the line repeat under one 17100.
            listOfPossiblePreviousLine = "17100;17110";
            liNumParent = "17100";
            if (listOfPossiblePreviousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLinePrevious + liNumParent);
            }

            listOfPossiblePreviousLine = "17110;17200";
            liNumParent = "17200";
            // As in the 17100 check, no emptiness test is made, so an empty Next passes. A Next of
            // 17200 moves on to <tarifa>, and any other code returns msgFailedLineNext with 17200
            // appended.
            if (listOfPossiblePreviousLine.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLineNext + liNumParent);
            }

            return null;
        }
    }
}
