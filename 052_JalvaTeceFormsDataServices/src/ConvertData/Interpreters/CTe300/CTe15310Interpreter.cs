/*
 * Checks placement of a 15310 line, the <emiDocAnt> record. It must sit under a 15300 node. It may
 * follow the 15300 line or a 15321 or 15322 line that ended an earlier <emiDocAnt> group. It must
 * be followed by a 15320 line. Check returns the first failing rule as a TransformError, or null.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe15310Interpreter : AbstractInterpreter
    {
        public override JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "15310";
            string nodeName = "<emiDocAnt>";
            string listOfPossiblePreviousLine;

            string liNumParent = "15300";

            //Validar se o nivel acima é o esperado
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(liNumParent))
            {
                // Parent must be the 15300 node; a null Parent also fails here.
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "",
                    String.Format(InterpreterHelper.msgMissingFather, liNumParent));
            }


            // 15321 and 15322 are the last lines of a previous emiDocAnt group, so accepting them
            // lets 15310 groups repeat under one 15300.
            listOfPossiblePreviousLine = "15300;15321;15322";
            liNumParent = "15300";
            if (listOfPossiblePreviousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLinePrevious + liNumParent);
            }

            liNumParent = "15320";
            // Next must be 15320 and non-empty. With Next "15320", IndexOf returns 0 and the
            // IsNullOrEmpty test is false, so the line passes.
            if (liNumParent.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLineNext + liNumParent);
            }

            return null;
        }
    }
}
