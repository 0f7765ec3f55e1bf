/*
 * Checks that a 10100 line, which yields <B2B>, follows 10000 or a line of the B2B group. It also
 * checks that it is followed by a code from the allowed list. Check returns a TransformError on
 * the first failure, or null when both tests pass.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.DataContracts;
using JalvaTec.eForms.DataServices.DataContracts.ConvertData;
using JalvaTec.eForms.DataServices.DataServiceFps;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe10100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string prevCodes;
            string prevCodesPart = string.Empty;
            string nextCodes;

            prevCodes = "10000;10100;10101;10110";
            prevCodesPart = "10000";
            // A repeated 10100 passes because 10100 is in its own previous list. The error names
            // only 10000.
            if (prevCodes.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, "10100", "<B2B>", "", InterpreterHelper.msgFailedLinePrevious + prevCodesPart);
            }

            nextCodes = "2000;10100;10101;10110;10150;10160;10200;10210;10240;10250;10260;10270;10271;10280;10290;10295;10300;20000;21000;27000;30000";
            // An empty next value passes, since IndexOf of an empty string is 0. The following
            // line is therefore optional here, and the message uses the optional-next text.
            if (nextCodes.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, "10100", "<B2B>", "", InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
