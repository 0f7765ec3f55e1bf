/*
 * Checks placement of a 17000 line, the <aereo> record. It must hang under a 15900 node, come
 * directly after the 15900 line and be followed by a 17100 line. The rules are tried in order, and
 * the first failure is returned as a TransformError. Null is returned when all of them pass.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe17000Interpreter : AbstractInterpreter
    {
        public override JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "17000";
            string nodeName = "<aereo>";
            string listOfPossiblePreviousLine;

            string liNumParent = "15900";

            //Validar se o nivel acima é o esperado
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(liNumParent))
            {
                // A null Parent or one whose LineNumber is not 15000 gives msgMissingFather with
                // 15900 formatted in.
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "",
                    String.Format(InterpreterHelper.msgMissingFather, liNumParent));
            }


            listOfPossiblePreviousLine = "15900";
            liNumParent = "15900";
            // The one-code list means <aereo> may only be the first line after <infModal>.
            if (listOfPossiblePreviousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLinePrevious + liNumParent);
            }

            liNumParent = "17100";
            // Next must be exactly 17100, found at index 0, and non-empty. An empty Next fails
            // through the IsNullOrEmpty test.
            if (liNumParent.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLineNext + liNumParent);
            }

            return null;
        }
    }
}
