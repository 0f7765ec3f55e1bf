/*
 * Checks a 17000 record line (tag <infFretamento>) under a 16000 parent. It may follow the 16000
 * directly or come after a 16200 or 16400 line. The next line must be one of the listed codes, or
 * nothing, since an empty Next matches at index 0.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    class CTe17000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string registro = "17000";
            string tag = "<infFretamento>";
            string fatherLine = "16000";

            if (ctx.NodeCheck.Parent == null ||
                ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLine))
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag,
                    "", String.Format(InterpreterHelper.msgMissingFather, fatherLine));
            }

            string linesPrevious = "16000;16200;16400";

            // This holds the same codes as the accepted list, so here the message matches what is
            // accepted.
            string line = "16000;16200;16400";
            if (linesPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLinePrevious + line);
            }


            // No 16xxx code and no 17000 is listed, so nothing from the 16000 group can follow a
            // 17000.
            linesPrevious = "10000;22000;23000;25500;26000;50000;61000";

            if (linesPrevious.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
