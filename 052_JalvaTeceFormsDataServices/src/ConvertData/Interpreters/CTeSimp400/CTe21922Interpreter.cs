/*
 * Validates a code 21922 line, the <gDif> node under parent 21920. The same node name is produced
 * by 21932 under 21930, so this line is identified by its code rather than its tag. It must be
 * unique, follow 21920, and precede 21926, 21928 or 21930.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    class CTe21922Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string currLine = "21922";
            string currNode = "<gDif>";
            // Parent must carry LineNumber 21920.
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
            string ponctualcredits = "21920";
            faLine = ponctualcredits;
            // Only 21920 may come directly before.
            if (ponctualcredits.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, currLine, currNode, string.Empty, InterpreterHelper.msgFailedLinePrevious + faLine);
            //
            // Validation of next item
            //
            string fant = "21926;21928;21930";
            faLine = fant;
            // "21928" is found at index 6 and passes; a missing or unlisted next code produces the
            // error.
            if (fant.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, currLine, currNode, string.Empty, InterpreterHelper.msgFailedLineNext + faLine);
            // All checks satisfied.
            return null;
        }
    }
}
