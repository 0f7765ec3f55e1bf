/*
 * Checks placement of a 16200 line, the <occ> record. Its parent must be 16000. It may follow the
 * 16000 line, another 16200 or a 16210 that ended an earlier <occ>. It must be followed by a 16210
 * line. Check returns the first failing rule as a TransformError, or null when the line fits.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe16200Interpreter : AbstractInterpreter
    {
        public override JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "16200";
            string nodeName = "<occ>";
            string listOfPossiblePreviousLine;

            string liNumParent = "16000";

            //Validar se o nivel acima é o esperado
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(liNumParent))
            {
                // A null Parent or a parent other than 16000 gives msgMissingFather, reported at
                // ActualLine + 1.
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "",
                    String.Format(InterpreterHelper.msgMissingFather, liNumParent));
            }


            // Accepting 16200 and 16210 lets several <occ> groups repeat under one <rodo>.
            listOfPossiblePreviousLine = "16000;16200;16210";
            liNumParent = "16000";
            if (listOfPossiblePreviousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLinePrevious + liNumParent);
            }

            liNumParent = "16210";
            // "16210" is the only accepted next line. For example, Next "16210" gives IndexOf 0
            // and passes, while an empty Next fails through IsNullOrEmpty.
            if (liNumParent.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLineNext + liNumParent);
            }

            return null;
        }
    }
}
