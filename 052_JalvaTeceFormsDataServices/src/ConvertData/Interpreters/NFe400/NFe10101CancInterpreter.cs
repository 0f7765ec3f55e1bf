/*
 * Validates record 10101 in the cancellation layout. It allows up to ten occurrences, must be
 * preceded by 10000C or 10100C, and must be followed by 10150C or 11000C.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.DataCenter.NeutralFileManager.Entities.File;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe10101CancInterpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var ln = "10101";
            var tg = "<B2BFileName>";

            // Up to ten occurrences are accepted; a CountLine of 11 or more returns the repeat
            // error.
            if (ctx.CountLine(ln) > 10)
            {
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", string.Format(InterpreterHelper.msgRepetLineNfe, ln));
            }

            // 10101C is absent from both lists, so two adjacent 10101 records fail on the previous
            // check.
            var previous = "10000C" + ";" + "10100C";
            var next = "10150C" + ";" + "11000C"; //obrigatório

            if (previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", InterpreterHelper.msgFailedLinePrevious + "10000");
            }
            if (next.IndexOf(ctx.Next) < 0)
            {
                // The message lists no codes; an empty Next passes because IndexOf returns 0 for
                // an empty string.
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;
        }

    }
}
