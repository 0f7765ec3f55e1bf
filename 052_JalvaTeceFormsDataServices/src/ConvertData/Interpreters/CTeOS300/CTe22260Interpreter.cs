/*
 * Checks a 22260 record line (tag <refCte>), the last of the four child codes that a 22000
 * requires as its next line. It must hang under a 22000 node and directly follow it. The line
 * after it must be one of the listed codes, or nothing. The first failing rule's TransformError is
 * returned; null means the line is valid.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    class CTe22260Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string registro = "22260";
            string tag = "<refCte>";
            string fatherLine = "22000";

            // The parent is checked on the node tree, apart from the text order checked next.
            if (ctx.NodeCheck.Parent == null ||
                ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLine))
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag,
                    "", String.Format(InterpreterHelper.msgMissingFather, fatherLine));
            }

            // Only 22000 is accepted, so 22260 must be the first line after its parent.
            string linesPrevious = "22000";
            if (linesPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLinePrevious + linesPrevious);
            }

            linesPrevious = "10000;23000;25500;26000;50000;61000";
            // Like 22100, this accepts an empty Next (IndexOf gives 0), so 22260 may be the last
            // line of the file. Sibling 22xxx records cannot follow.
            if (linesPrevious.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLineNext + linesPrevious);
            }

            return null;
        }
    }
}
