/*
 * Checks a 24000 record line (tag <infCTeComp>) whose parent is an 11000. It may follow any of the
 * listed 14xxx lines, or a 23100 or 23200 line. It may be followed by one of five codes, or by
 * nothing, since an empty Next matches at index 0.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    class CTe24000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string registro = "24000";
            string tag = "<infCTeComp>";
            string fatherLine = "11000";

            if (ctx.NodeCheck.Parent == null ||
                ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLine))
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag,
                    "", String.Format(InterpreterHelper.msgMissingFather, fatherLine));
            }

            // 23100 and 23200 are accepted here because both of them require 24000 as their next
            // line.
            string linesPrevious = "14100;14120;14145;14190;14200;14210;14300;14400;14500;23100;23200";
            // The message lists six 14xxx codes. 14300, 14400, 14500, 23100 and 23200 are accepted
            // but not named.
            string previousLine = "14100;14120;14145;14190;14200;14210";
            if (linesPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLinePrevious + previousLine);
            }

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
