/*
 * Checks placement of a 17300 line, the <peri> record. Its parent must be the 17000 node. It may
 * follow 17200, another 17300 or a 17310 that ended an earlier <peri>. It must be followed by
 * 17300 or 17310. The first failing rule is returned as a TransformError.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe17300Interpreter : AbstractInterpreter
    {
        public override JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "17300";
            string nodeName = "<peri>";
            string listOfPossiblePreviousLine;

            string liNumParent = "17000";

            //Validar se o nivel acima é o esperado
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(liNumParent))
            {
                // A null Parent or a parent other than 17000 gives msgMissingFather, reported at
                // ActualLine + 1.
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "",
                    String.Format(InterpreterHelper.msgMissingFather, liNumParent));
            }


            listOfPossiblePreviousLine = "17200;17300;17310";
            liNumParent = "17200";
            // 17300 and 17310 in this list let <peri> groups repeat one after another.
            if (listOfPossiblePreviousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLinePrevious + liNumParent);
            }

            listOfPossiblePreviousLine = "17300;17310";
            liNumParent = "17310";
            // Next must be non-empty and be 17300 or 17310. For example, "17310" is found at index
            // 6 and passes.
            if (listOfPossiblePreviousLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLineNext + liNumParent);
            }

            return null;
        }
    }
}
