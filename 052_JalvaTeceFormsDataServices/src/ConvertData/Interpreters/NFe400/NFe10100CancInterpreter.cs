/*
 * Checks record 10100 in the cancellation layout by its neighbours only. It must follow 10000C or
 * 10100C and be followed by 10100C, 10101C, 10150C or 11000C. No occurrence count is checked.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.DataCenter.NeutralFileManager.Entities.File;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe10100CancInterpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var ln = "10100";
            var tg = "<B2B>";
            var previous = "10000C" + ";" + "10100C";
            var next = "10100C" + ";" + "10101C" + ";" + "10150C" + ";" + "11000C"; //11000 é obrigatório

            // Substring search: a Previous of "10000" is found inside "10000C;10100C" just as
            // "10000C" is.
            if (previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", InterpreterHelper.msgFailedLinePrevious + "10000");
            }
            if (next.IndexOf(ctx.Next) < 0)
            {
                // The optional-next message carries no code list, unlike the mandatory checks that
                // append the expected codes.
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;

        }

    }
}
