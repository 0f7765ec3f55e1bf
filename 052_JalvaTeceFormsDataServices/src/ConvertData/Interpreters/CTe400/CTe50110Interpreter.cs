/*
 * Validates a 50110 register, whose errors carry <B2BFileType>, by checking only its neighbours.
 * It must directly follow 50100 and may be followed by a listed register. Check returns null on
 * success or a TransformError.
 */
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe50110Interpreter : AbstractInterpreter
    {
        public override TransformEngines.TransformError Check(TransformEngines.TxtToXml.AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var registerId = "50110";
            var fatherTab = "<B2BFileType>";


            // No parent test is made here; the previous line alone ties 50110 to a preceding
            // 50100.
            string linePrevious = "50100";

            //ANT
            if (linePrevious.IndexOf(ctx.Previous) < 0)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLinePrevious + linePrevious);

            var lineNext = "10000;50100;50150;50160;50200;50210;50240;50270;50271;50280;50290;50295;61000";

            //PROX
            if (lineNext.IndexOf(ctx.Next) < 0)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLineOptionalNext);

            return null;
        }

    }
}
