/*
 * Checks placement of a 17310 line, the <infTotAP> record. Its parent must be 17300 and it must
 * come right after the 17300 line. Its next line is optional but must otherwise be one of the
 * listed codes. That list includes 17300 for another <peri> and 10000 for the next document. The
 * first failure is returned as a TransformError.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe17310Interpreter : AbstractInterpreter
    {
        public override JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "17310";
            string nodeName = "<infTotAP>";
            string listOfPossiblePreviousLine;

            string liNumParent = "17300";

            //Validar se o nivel acima é o esperado
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(liNumParent))
            {
                // The parent check runs first. A mismatch reports 17300 through msgMissingFather.
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "",
                    String.Format(InterpreterHelper.msgMissingFather, liNumParent));
            }


            listOfPossiblePreviousLine = "17300";
            liNumParent = "17300";
            // Only 17300 may precede it. An empty Previous gives IndexOf 0 and passes.
            if (listOfPossiblePreviousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLinePrevious + liNumParent);
            }

            string listOfPossiblesNext = "10000;17300;22000;22050;22100;22200;22300;25500;26000;50000;61000";
            // No IsNullOrEmpty test is made, so an empty Next passes. An unlisted code returns
            // msgFailedLineOptionalNext with no code appended.
            if (listOfPossiblesNext.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
