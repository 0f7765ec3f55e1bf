/*
 * Checks a 50100 record line (tag <B2B>) under a 50000 parent. It may follow the 50000, a 50110 or
 * another 50100. The next line may be any of the listed codes, or nothing, since an empty Next
 * matches at index 0.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    class CTe50100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            // The constant registro holds the accepted previous lines, not the record code;
            // registro2 is the code reported in every error.
            const string registro = "50000;50100;50110";
            string registro2 = "50100";
            string tag = "<B2B>";
            string fatherLine = "50000";

            if (ctx.NodeCheck.Parent == null ||
                ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLine))
            {
                return new TransformError(ctx.ActualLine + 1, registro2, tag,
                    "", String.Format(InterpreterHelper.msgMissingFather, fatherLine));
            }

            if (registro.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registro2, tag, "",
                    InterpreterHelper.msgFailedLinePrevious + registro);
            }

            // 50100 and 50110 are both listed, so a 50100 may be followed by its 50110 or by
            // another 50100.
            string linesPrevious = "10000;50100;50110;50150;50160;50200;50240;50270;50271;50280;50290;61000";
            if (linesPrevious.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registro2, tag, "",
                    InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
