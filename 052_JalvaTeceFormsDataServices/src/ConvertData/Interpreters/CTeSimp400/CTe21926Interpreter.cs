/*
 * Checks a code 21926 line, emitted as <gDevTrib> under parent 21920. It may follow 21920 directly
 * or the optional 21922 line, and must be followed by 21928 or 21930. The first broken rule is
 * returned as a TransformError; otherwise null.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    class CTe21926Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string currLine = "21926";
            string currNode = "<gDevTrib>";
            // Parent LineNumber has to be 21920.
            string faLine = "21920";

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
            string ponctualcredits = "21920;21922";
            faLine = ponctualcredits;
            // "21922" is found at index 6, so it passes, as does 21920 at index 0.
            if (ponctualcredits.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, currLine, currNode, string.Empty, InterpreterHelper.msgFailedLinePrevious + faLine);
            //
            // Validation of next item
            //
            string fant = "21928;21930";
            faLine = fant;
            // Only 21928 or 21930 may follow; anything else, or a blank code, fails.
            if (fant.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, currLine, currNode, string.Empty, InterpreterHelper.msgFailedLineNext + faLine);
            // null reports success.
            return null;
        }
    }
}
