/*
 * Validates record 1100 in the cancellation layout: it may occur once, must come directly after
 * 1000, and may be followed by 10000 or 11000.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.DataCenter.NeutralFileManager.Entities.File;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe1100CancInterpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string previous;
            string next;
            var ln = "1100";
            var tg = "<infCanc>";

            //O registro 1100 deve aparecer uma única vez.
            if (ctx.CountLine(ln) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", string.Format(InterpreterHelper.msgRepetLineNfe, ln));
            }

            // 1100 must follow 1000, and NFe1000CancInterpreter requires 1100 next, so the two
            // records form a fixed pair.
            previous = "1000" + "C"; //obrigatório
            if (previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", InterpreterHelper.msgFailedLinePrevious + previous.Replace("C", ""));
            }
            next = "10000" + "C;" + "11000" + "C";	//opcionais
            // No IsNullOrEmpty test here, so an empty Next passes (IndexOf returns 0) and 1100 may
            // be the last record.
            if (next.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }

    }
}
