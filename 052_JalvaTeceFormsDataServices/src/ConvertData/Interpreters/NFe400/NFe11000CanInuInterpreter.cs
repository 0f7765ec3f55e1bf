/*
 * Validates record 11000 as the final record of the combined layout. It may occur once, must be
 * preceded by 0000, 10000, 10100 or 10150, and must have nothing after it.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.DataCenter.NeutralFileManager.Entities.File;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe11000CanInuInterpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var ln = "11000";
            var tg = "<tempoLimite>";

            if (ctx.CountLine(ln) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", string.Format(InterpreterHelper.msgRepetLineNfe, ln));
            }

            // Substring search means "0000" is found both at the start and inside "10000CI";
            // either way the check passes.
            var previous = "0000CI" + ";" + "10000CI" + ";" + "10100CI" + ";" + "10150CI";
            if (previous.IndexOf(ctx.Previous) < 0)
            {
                // The message names only 0000, though four predecessors are accepted.
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", InterpreterHelper.msgFailedLinePrevious + "0000");
            }

            // 11000  última linha
            if (!string.IsNullOrEmpty(ctx.Next))
            {
                // A non-empty Next means a record follows 11000, which is reported with the
                // after-last-line message; an empty Next passes.
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", InterpreterHelper.msgFailedAfterLastLine);
            }
            return null;
        }

    }
}
