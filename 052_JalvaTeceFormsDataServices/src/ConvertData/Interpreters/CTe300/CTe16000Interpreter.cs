/*
 * Checks placement of a 16000 line, the <rodo> record. It must sit under a 15900 node and come
 * directly after the 15900 line. Unlike most of its siblings, its next line is optional. It may be
 * 16200, the next document (10000) or one of the later records listed. The first failing rule
 * returns a TransformError and success returns null.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe16000Interpreter : AbstractInterpreter
    {
        public override JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "16000";
            string nodeName = "<rodo>";

            string liNumParent = "15900";

            //Validar se o nivel acima é o esperado
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(liNumParent))
            {
                // The parent test runs first, and a null Parent fails it.
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "",
                    String.Format(InterpreterHelper.msgMissingFather, liNumParent));
            }


            liNumParent = "15900";
            // The single code "15900" serves as the list, so <rodo> must be the line right after
            // <infModal>. An empty Previous gives IndexOf 0 and passes.
            if (liNumParent.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLinePrevious + liNumParent);
            }

            string listOfPossiblesNext = "10000;16200;22000;22050;22100;22200;22300;25500;26000;50000;61000";
            // There is no IsNullOrEmpty test here, so an empty Next passes. A Next outside the
            // list returns msgFailedLineOptionalNext with no code appended.
            if (listOfPossiblesNext.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
