/*
 * Validates a 26000 record, reported under <infRespTec>, under the 11000 parent. Its previous list
 * is the 25500 one plus 25500 itself, and its next list holds only 10000, 50000 and 61000. So
 * 26000 follows any 25500 line and can't repeat in a row. The first failing check returns a
 * TransformError; null means valid.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    class CTe26000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var line = "26000";
            var node = "<infRespTec>";
            var previousExpected = "11000";
            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(previousExpected)))
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgMissingFather, previousExpected));
            }

            var listPreviousValid = "15100;15110;15200;15300;16000;16200;16400;17000;22100;22200;22230;22260;23100;23200;24000;25500";
            var lastLine = "15100;23100;23200;24000";
            if (listPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "",
                    InterpreterHelper.msgFailedLinePrevious + lastLine);
            }

            var listNextValid = "10000;50000;61000";
            // An empty Next matches at index 0, so 26000 may be the file's last line.
            if (listNextValid.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "",
                    InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
