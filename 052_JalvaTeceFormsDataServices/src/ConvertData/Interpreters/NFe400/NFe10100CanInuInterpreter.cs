/*
 * Checks record 10100 in the combined layout by neighbours only. It must follow 10000 or another
 * 10100, and be followed by 10100, 10101, 10150 or 11000. There is no CountLine limit, so the
 * record may repeat.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.DataCenter.NeutralFileManager.Entities.File;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe10100CanInuInterpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var ln = "10100";
            var tg = "<B2B>";
            var previous = "10000CI" + ";" + "10100CI";
            var next = "10100CI" + ";" + "10101CI" + ";" + "10150CI" + ";" + "11000CI"; //11000 é obrigatório

            if (previous.IndexOf(ctx.Previous) < 0)
            {
                // The message names only 10000, whichever wrong predecessor was found.
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", InterpreterHelper.msgFailedLinePrevious + "10000");
            }
            // 10100CI sits in both lists, which is what lets consecutive 10100 lines chain; an
            // empty Next matches at index 0.
            if (next.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;

        }

    }
}
