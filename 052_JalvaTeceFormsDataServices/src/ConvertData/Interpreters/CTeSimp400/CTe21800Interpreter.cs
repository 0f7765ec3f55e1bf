/*
 * Validates a code 21800 line, mapped to <ICMSUFFim>, under parent 21000. Unlike codes 21300 to
 * 21700, it accepts several previous codes and a shorter next list, so it may follow any of 21100
 * to 21700. Failures return a TransformError; success returns null.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    class CTe21800Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string currLine = "21800";
            string currNode = "<ICMSUFFim>";
            // The parent must have LineNumber 21000 once parsed from this string.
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
            string ponctualcredits = "21700;21600;21500;21400;21300;21200;21100";
            // Any of seven codes may precede; the whole list is also reused as the text of the
            // previous-line error.
            faLine = ponctualcredits;
            // For example, "21300" is found at index 24 and passes.
            if (ponctualcredits.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, currLine, currNode, string.Empty, InterpreterHelper.msgFailedLinePrevious + faLine);
            //
            // Validation of next item
            //
            string fant = "22000;21900;21995";
            faLine = fant;
            // Next must be nonblank and appear in "22000;21900;21995"; "21995" sits at index 12.
            if (fant.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, currLine, currNode, string.Empty, InterpreterHelper.msgFailedLineNext + faLine);
            // Every check passed.
            return null;
        }
    }
}
