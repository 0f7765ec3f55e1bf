/*
 * Checks a 16000 record line (tag <rodoOS>). Its parent must be a 15400, and the line just before
 * it must also be 15400, so it directly follows its parent. The next line may be 16200, 17000 or
 * one of the other listed codes. An empty Next matches at index 0, so the record may also end the
 * file.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    class CTe16000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string registro = "16000";
            string tag = "<rodoOS>";
            string fatherLine = "15400";

            if (ctx.NodeCheck.Parent == null ||
                ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLine))
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag,
                    "", String.Format(InterpreterHelper.msgMissingFather, fatherLine));
            }

            string linesPrevious = "15400";
            string line = "15400";
            if (linesPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLinePrevious + line);
            }

            // The variable is reused here and now holds the allowed next lines, not previous ones.
            linesPrevious = "10000;16200;17000;22000;23000;25500;26000;50000;61000";

            // This error uses the optional-next message and appends no code list.
            if (linesPrevious.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
