/*
 * Validates a 24000 record, reported under <infCTeComp>, directly under the 11000 parent node. The
 * previous line must be one of the listed 14xxx records, or 23100 or 23200, whose own rules demand
 * 23200 or 24000 after them. The next line must be one of five listed codes, or the file may end.
 * The first failing check is returned; null means valid.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    class CTe24000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var line = "24000";
            var node = "<infCTeComp>";
            var previousExpected = "11000";
            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(previousExpected)))
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgMissingFather, previousExpected));
            }

            var listPreviousValid = "14100;14120;14145;14190;14200;14210;14300;14400;14500;23100;23200";
            var lastLine = "14100;14120;14145;14190;14200;14210";
            if (listPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "",
                    InterpreterHelper.msgFailedLinePrevious + lastLine);
            }

            var listNextValid = "10000;25500;26000;50000;61000";
            // Codes such as 22000 or 23000 are not in this list and fail, while an empty Next
            // matches at 0 and passes.
            if (listNextValid.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "",
                    InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
