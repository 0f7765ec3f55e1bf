/*
 * Validates a line with code 21300 of the CTe text input before it becomes the <ICMS45> node. It
 * returns a TransformError for the first rule broken, or null when all pass. The checks run in
 * order: parent, repetition, preceding code, following code.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    class CTe21300Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string currLine = "21300";
            string currNode = "<ICMS45>";
            // faLine holds the parent code; Convert.ToInt32("21000") gives 21000, which must equal
            // the parent node's LineNumber, and faLine is reused as the code named in each error.
            string faLine = "21000";

            //
            // valida o pai
            //
            if ((ctx.NodeCheck.Parent == null) ||
                (ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(faLine))
               )
                return new TransformError(ctx.ActualLine + 1, currLine, currNode, string.Empty,
                    string.Format(InterpreterHelper.msgMissingFather, faLine));
            //
            // Check repeated nodes
            //
            if (ctx.CountLine(currLine) > 1) //Número da Linha
                return new TransformError(ctx.ActualLine + 1, currLine, currNode, string.Empty,
                    string.Format(InterpreterHelper.msgRepetLineCte, currLine));
            //
            // Validation of previous item
            //
            string ponctualcredits = "21000";
            faLine = ponctualcredits;
            // This is a substring search, so the previous code passes only when it occurs inside
            // "21000".
            if (ponctualcredits.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, currLine, currNode, string.Empty, InterpreterHelper.msgFailedLinePrevious + faLine);
            //
            // Validation of next item
            //
            string fant = "21900;21800;21995;22000";
            faLine = "22000";
            // Next must be nonblank and occur in the list, e.g. "21995" is found at index 12 and
            // passes; the message names faLine, 22000.
            if (fant.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, currLine, currNode, string.Empty, InterpreterHelper.msgFailedLineNext + faLine);
            // null tells the caller every check passed.
            return null;
        }
    }

}
