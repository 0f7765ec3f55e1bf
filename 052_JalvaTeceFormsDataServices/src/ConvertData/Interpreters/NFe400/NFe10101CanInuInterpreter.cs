/*
 * Validates record 10101 in the combined layout. It may occur up to ten times, must be preceded by
 * 10000 or 10100, and must be followed by 10150 or 11000.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.DataCenter.NeutralFileManager.Entities.File;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe10101CanInuInterpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var ln = "10101";
            var tg = "<B2BFileName>";

            // The limit is ten rather than one, so only a CountLine of 11 or more triggers the
            // repeat message.
            if (ctx.CountLine(ln) > 10)
            {
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", string.Format(InterpreterHelper.msgRepetLineNfe, ln));
            }

            // Neither list holds 10101, so a 10101 directly after another 10101 fails the previous
            // check.
            var previous = "10000CI" + ";" + "10100CI";
            var next = "10150CI" + ";" + "11000CI"; //obrigatório

            if (previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", InterpreterHelper.msgFailedLinePrevious + "10000");
            }
            if (next.IndexOf(ctx.Next) < 0)
            {
                // The check rejects a Next found nowhere in "10150CI;11000CI"; an empty Next
                // matches at index 0 and passes.
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;
        }

    }
}
