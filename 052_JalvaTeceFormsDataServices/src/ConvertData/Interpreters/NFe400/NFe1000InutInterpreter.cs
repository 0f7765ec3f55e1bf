using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.DataCenter.NeutralFileManager.Entities.File;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    /// <summary>
    /// Checks the 1000 line of a voiding file: at most once, after 0000, and before 1100.
    /// </summary>
    internal class NFe1000InutInterpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string previous;
            string next;
            var ln = "1000";
            var tg = "<infInut>";

            //O registro 1000 deve aparecer uma única vez.
            if (ctx.CountLine(ln) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", string.Format(InterpreterHelper.msgRepetLineNfe, ln));
            }

            previous = "0000" + "I"; //obrigatório
            if (previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", InterpreterHelper.msgFailedLinePrevious + previous.Replace("I", ""));
            }
            next = "1100" + "I"; //obrigatório
            // As in the 1000 cancellation check, an empty Next is rejected here; IndexOf("")
            // is 0, so it must be tested on its own.
            if (string.IsNullOrEmpty(ctx.Next) || next.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", InterpreterHelper.msgFailedLineNext + next.Replace("I", ""));
            }

            return null;
        }

    }
}
