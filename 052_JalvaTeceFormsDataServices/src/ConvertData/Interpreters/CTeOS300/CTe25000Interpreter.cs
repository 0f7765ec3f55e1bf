/*
 * Checks a 25000 record line (tag <infCteAnu>) under the 11000 parent. Its rules match those of
 * 24000, except that 23100 and 23200 are not accepted before it. So it can only come right after
 * one of the listed 14xxx lines. The next line may be one of five codes, or the end of the file.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    class CTe25000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string registro = "25000";
            string tag = "<infCteAnu>";
            string fatherLine = "11000";

            if (ctx.NodeCheck.Parent == null ||
                ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLine))
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag,
                    "", String.Format(InterpreterHelper.msgMissingFather, fatherLine));
            }

            // This is the same list as in 24000, without 23100 and 23200.
            string linesPrevious = "14100;14120;14145;14190;14200;14210;14300;14400;14500";
            // 14300, 14400 and 14500 are accepted but do not appear in the message.
            string previousLine = "14100;14120;14145;14190;14200;14210";
            if (linesPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLinePrevious + previousLine);
            }

            // Neither 24000 nor 25000 is listed, so neither may follow a 25000.
            linesPrevious = "10000;25500;26000;50000;61000";
            if (linesPrevious.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
