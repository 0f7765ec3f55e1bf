/*
 * Checks record 1000 of the cancellation layout against its neighbours: it may appear once, must
 * follow 0000 and must be followed by 1100, each rule yielding its own TransformError.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.DataCenter.NeutralFileManager.Entities.File;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe1000CancInterpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string previous;
            string next;
            var ln = "1000";
            var tg = "<infCanc>";

            //O registro 1000 deve aparecer uma única vez.
            if (ctx.CountLine(ln) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", string.Format(InterpreterHelper.msgRepetLineNfe, ln));
            }

            // Rules are tested in order and the first failure returns, so a repeated 1000 is
            // reported even if its neighbours are also wrong.
            previous = "0000" + "C"; //obrigatório
            if (previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", InterpreterHelper.msgFailedLinePrevious + previous.Replace("C", ""));
            }
            next = "1100" + "C"; //obrigatório
            if (next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                // The message appends the code with the suffix removed: "1100C" becomes "1100".
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", InterpreterHelper.msgFailedLineNext + next.Replace("C", ""));
            }

            return null;
        }

    }
}
