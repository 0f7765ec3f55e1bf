/*
 * Checks placement of an 18050 line, the <balsa> record. Its parent must be the 18000 node. It may
 * follow 18000 or another 18050, which lets the record repeat. Its next line is optional and, when
 * present, must be in the same list as for 18000. The first failing rule returns a TransformError
 * and success returns null.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe18050Interpreter : AbstractInterpreter
    {
        public override JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "18050";
            string nodeName = "<balsa>";
            string listOfPossiblePreviousLine;

            string liNumParent = "18000";

            //Validar se o nivel acima é o esperado
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(liNumParent))
            {
                // Parent must be 18000, compared as an int after Convert.ToInt32.
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "",
                    String.Format(InterpreterHelper.msgMissingFather, liNumParent));
            }


            listOfPossiblePreviousLine = "18000;18050";
            liNumParent = "18000";
            // Accepting 18050 lets consecutive <balsa> lines stand under one <aquav>.
            if (listOfPossiblePreviousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLinePrevious + liNumParent);
            }

            string listOfPossiblesNext = "10000;18050;18100;22000;22050;22100;22200;22300;25500;26000;50000;61000";
            // Next may be empty, since IndexOf("") is 0 and there is no IsNullOrEmpty test. A Next
            // of 18050 starts another <balsa>, and 18100 moves on within <aquav>.
            if (listOfPossiblesNext.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
