/*
 * Checks that a 10210 line, which yields <dadosAdicCodigoBarra>, follows 10000, the B2B and
 * directory lines, 10200 or another 10210. It also checks that the next line comes from the
 * allowed list. Check returns the first TransformError found, or null.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.DataContracts;
using JalvaTec.eForms.DataServices.DataContracts.ConvertData;
using JalvaTec.eForms.DataServices.DataServiceFps;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe10210Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string prevCodes;
            string prevCodesPart = string.Empty;
            string nextCodes;

            prevCodes = "10000;10100;10110;10150;10160;10200;10210";
            prevCodesPart = "10000";
            // Including 10210 in its own previous list is what permits consecutive 10210 lines.
            // The error text names only 10000.
            if (prevCodes.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, "10210", "<dadosAdicCodigoBarra>", "", InterpreterHelper.msgFailedLinePrevious + prevCodesPart);
            }

            nextCodes = "2000;10210;10240;10250;10260;10270;10271;10280;10290;10295;10300;20000;21000;27000;30000";
            // 10200 is not allowed next, so once a 10210 appears, a 10200 cannot follow it
            // directly.
            if (nextCodes.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, "10210", "<dadosAdicCodigoBarra>", "", InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }

}
