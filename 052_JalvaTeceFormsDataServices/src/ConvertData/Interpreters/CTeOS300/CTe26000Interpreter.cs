/*
 * Checks a 26000 record line (tag <infRespTec>) under the 11000 parent. It accepts the same
 * previous lines as 25500, plus 25500 itself. It may be followed only by 10000, 50000, 61000 or
 * the end of the file. Checks stop at the first failure.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    class CTe26000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string registro = "26000";
            string tag = "<infRespTec>";
            string fatherLine = "11000";

            if (ctx.NodeCheck.Parent == null ||
                ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLine))
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag,
                    "", String.Format(InterpreterHelper.msgMissingFather, fatherLine));
            }

            // 25500 is included, so a 26000 may directly follow a 25500.
            string linesPrevious = "15100;15110;15200;15300;16000;16200;16400;17000;22100;22200;22230;22260;23100;23200;24000;25000;25500";
            // The message lists five codes out of the seventeen accepted.
            string previousLine = "15100;23100;23200;24000;25000";
            if (linesPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLinePrevious + previousLine);
            }

            // 26000 is not listed, so two 26000 lines cannot be adjacent.
            linesPrevious = "10000;50000;61000";
            if (linesPrevious.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
