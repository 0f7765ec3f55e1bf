/*
 * Checks a 16200 record line (tag <veic>). It must be a child of a 16000 and directly follow that
 * 16000 line. The next line may be 16400, 17000 or another listed code. An empty Next is accepted
 * because it matches at index 0. Check returns null on success, or the first failing rule's error.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    class CTe16200Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string registro = "16200";
            string tag = "<veic>";
            string fatherLine = "16000";

            if (ctx.NodeCheck.Parent == null ||
                ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLine))
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag,
                    "", String.Format(InterpreterHelper.msgMissingFather, fatherLine));
            }

            string linesPrevious = "16000";
            string line = "16000";
            if (linesPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLinePrevious + line);
            }

            // 16200 is not in this list, so two 16200 lines cannot be adjacent.
            linesPrevious = "10000;16400;17000;22000;23000;25500;26000;50000;61000";

            if (linesPrevious.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
