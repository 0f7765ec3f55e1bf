/*
 * Checks placement of an 18000 line, the <aquav> record. It must hang under a 15900 node and come
 * right after the 15900 line. Its optional next line may be 18050, 18100, 10000 for the next
 * document, or one of the other listed records. The first failing rule is returned as a
 * TransformError, and null means the line passed.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe18000Interpreter : AbstractInterpreter
    {
        public override JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "18000";
            string nodeName = "<aquav>";

            string liNumParent = "15900";

            //Validar se o nivel acima é o esperado
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(liNumParent))
            {
                // A null Parent or a parent other than 15900 gives msgMissingFather, reported at
                // ActualLine + 1.
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "",
                    String.Format(InterpreterHelper.msgMissingFather, liNumParent));
            }


            liNumParent = "15900";
            // The single code "15900" serves as the list, so <aquav> must directly follow
            // <infModal>.
            if (liNumParent.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLinePrevious + liNumParent);
            }

            string listOfPossiblesNext = "10000;18050;18100;22000;22050;22100;22200;22300;25500;26000;50000;61000";
            // An empty Next passes here because there is no emptiness test. For example, "18100"
            // is found at index 12, while an unlisted code returns msgFailedLineOptionalNext.
            if (listOfPossiblesNext.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
