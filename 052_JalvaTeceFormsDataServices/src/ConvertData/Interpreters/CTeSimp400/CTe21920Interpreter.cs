/*
 * Checks a code 21920 line, producing <gIBSUF>, nested under 21910. It must be unique, come right
 * after 21910, and be followed by 21922, 21926 or 21928, all children of 21920, or by 21930 when
 * none of those is present. Returns a TransformError or null.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    class CTe21920Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string currLine = "21920";
            string currNode = "<gIBSUF>";
            // Parent LineNumber must be 21910.
            string faLine = "21910";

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
            string ponctualcredits = "21910";
            faLine = ponctualcredits;
            // The previous line has to be the 21910 parent itself.
            if (ponctualcredits.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, currLine, currNode, string.Empty, InterpreterHelper.msgFailedLinePrevious + faLine);
            //
            // Validation of next item
            //
            string fant = "21922;21926;21928;21930";
            faLine = fant;
            // For example, "21930" is at index 18 and is accepted; any blank or unlisted code is
            // rejected.
            if (fant.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, currLine, currNode, string.Empty, InterpreterHelper.msgFailedLineNext + faLine);
            // null means placement is correct.
            return null;
        }
    }
}
