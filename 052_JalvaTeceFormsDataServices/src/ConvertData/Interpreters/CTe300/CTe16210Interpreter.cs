/*
 * Checks placement of a 16210 line, the <emiOcc> record. It must be a child of a 16200 node and
 * come right after the 16200 line. Its next line is optional but, when present, must be one of the
 * codes listed. Those include 16200 for another <occ> and 10000 for the next document. The first
 * failing rule is returned as a TransformError.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe16210Interpreter : AbstractInterpreter
    {
        public override JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "16210";
            string nodeName = "<emiOcc>";

            string liNumParent = "16200";

            //Validar se o nivel acima é o esperado
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(liNumParent))
            {
                // Parent must be the 16200 node, and the error is reported at ActualLine + 1.
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "",
                    String.Format(InterpreterHelper.msgMissingFather, liNumParent));
            }


            liNumParent = "16200";
            // Only a 16200 line is accepted before it. An empty Previous returns index 0 and
            // passes.
            if (liNumParent.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLinePrevious + liNumParent);
            }

            string listOfPossiblesNext = "10000;16200;22000;22050;22100;22200;22300;25500;26000;50000;61000";
            // The IsNullOrEmpty test is absent, so an empty Next passes here. Any other unlisted
            // code returns msgFailedLineOptionalNext.
            if (listOfPossiblesNext.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
