/*
 * Checks a 16400 record line (tag <prop>). It must be a child of a 16200 and come right after it.
 * The next line may be 17000 or one of the other listed codes. An empty Next passes because it
 * matches at index 0.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    class CTe16400Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string registro = "16400";
            string tag = "<prop>";
            string fatherLine = "16200";

            // The parent is checked on the node tree, so 16400 must be nested under a 16200 node,
            // not just placed after one in the text.
            if (ctx.NodeCheck.Parent == null ||
                ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLine))
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag,
                    "", String.Format(InterpreterHelper.msgMissingFather, fatherLine));
            }

            string linesPrevious = "16200";
            string line = "16200";
            if (linesPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLinePrevious + line);
            }

            // Neither 16200 nor 16400 is listed, so no further 16200 or 16400 line may follow a
            // 16400.
            linesPrevious = "10000;17000;22000;23000;25500;26000;50000;61000";

            if (linesPrevious.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
