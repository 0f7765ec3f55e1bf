/*
 * Validates record 10150 in the cancellation layout. It allows up to ten occurrences, must be
 * preceded by 10000C, 10100C, 10101C or 10150C, and must be followed by 10150C or 11000C.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.DataCenter.NeutralFileManager.Entities.File;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe10150CancInterpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var ln = "10150";
            var tg = "<B2BDirectory>";

            // A CountLine of 11 or more is rejected; up to ten 10150 records pass this rule.
            if (ctx.CountLine(ln) > 10)
            {
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", string.Format(InterpreterHelper.msgRepetLineNfe, ln));
            }

            var previous = "10000C" + ";" + "10100C" + ";" + "10101C" + ";" + "10150C";
            // Listing 10150C here and in the previous list is what allows back-to-back 10150
            // records.
            var next = "10150C" + ";" + "11000C";//obrigatório

            if (previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", InterpreterHelper.msgFailedLinePrevious + "10000");
            }
            if (next.IndexOf(ctx.Next) < 0)
            {
                // The message carries no code list; an empty Next also passes, since IndexOf("")
                // is 0.
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;
        }

    }
}
