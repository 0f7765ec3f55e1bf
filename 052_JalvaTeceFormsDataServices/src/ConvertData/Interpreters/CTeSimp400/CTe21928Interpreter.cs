/*
 * Validates a code 21928 line, the <gRed> node under 21920. It may follow 21920 or either optional
 * sibling 21922 or 21926, must appear once at most, and must be followed by 21930. A
 * TransformError describes the first failure; null means the line fits.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    class CTe21928Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string currLine = "21928";
            string currNode = "<gRed>";
            // The parent node must have LineNumber 21920.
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
            string ponctualcredits = "21920;21922;21926";
            faLine = ponctualcredits;
            // "21926" is located at index 12 of the previous list and is accepted.
            if (ponctualcredits.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, currLine, currNode, string.Empty, InterpreterHelper.msgFailedLinePrevious + faLine);
            //
            // Validation of next item
            //
            string fant = "21930";
            faLine = fant;
            // The only valid next code is 21930.
            if (fant.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, currLine, currNode, string.Empty, InterpreterHelper.msgFailedLineNext + faLine);
            // Reaching here means no rule failed.
            return null;
        }
    }
}
