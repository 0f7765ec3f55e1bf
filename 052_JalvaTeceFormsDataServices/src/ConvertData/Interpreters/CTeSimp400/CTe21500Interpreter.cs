/*
 * Applies the placement rules for a code 21500 line, which feeds <ICMS90>, and stops at the first
 * violation with a TransformError. The order is parent, repetition, previous line, next line. A
 * null return means the line fits.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    class CTe21500Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string currLine = "21500";
            string currNode = "<ICMS90>";
            // faLine begins as the expected parent code; after each check it is overwritten with
            // the code shown in the next error text.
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
            // The previous line must be 21000 itself, found by substring search.
            if (ponctualcredits.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, currLine, currNode, string.Empty, InterpreterHelper.msgFailedLinePrevious + faLine);
            //
            // Validation of next item
            //
            string fant = "21900;21800;21995;22000";
            faLine = "22000";
            // For example, a following "21800" is found at index 6 and is accepted.
            if (fant.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, currLine, currNode, string.Empty, InterpreterHelper.msgFailedLineNext + faLine);
            // null signals success to the caller.
            return null;
        }
    }
}
