/*
 * Validates record 10150 in the combined layout. It allows at most ten occurrences, must be
 * preceded by 10000, 10100, 10101 or 10150, and must be followed by 10150 or 11000.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.DataCenter.NeutralFileManager.Entities.File;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe10150CanInuInterpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var ln = "10150";
            var tg = "<B2BDirectory>";

            if (ctx.CountLine(ln) > 10)
            {
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", string.Format(InterpreterHelper.msgRepetLineNfe, ln));
            }

            // 10150CI appears in both lists, so consecutive 10150 records can chain until the
            // count limit of ten is passed.
            var previous = "10000CI" + ";" + "10100CI" + ";" + "10101CI" + ";" + "10150CI";
            var next = "10150CI" + ";" + "11000CI";//obrigatório

            if (previous.IndexOf(ctx.Previous) < 0)
            {
                // The message names 10000 even though four predecessors are accepted.
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", InterpreterHelper.msgFailedLinePrevious + "10000");
            }
            // With 11000 the only other option, the block after 10150 can end only at 11000; an
            // empty Next matches at index 0 and passes.
            if (next.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;
        }

    }
}
