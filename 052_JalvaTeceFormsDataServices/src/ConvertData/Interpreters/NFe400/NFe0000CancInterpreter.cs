/*
 * Checks record 0000 of the cancellation layout. A CountLine above 1 is rejected, and the
 * following record must match the single entry 1000C. Failure returns a TransformError; null means
 * the line passed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.DataCenter.NeutralFileManager.Entities.File;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe0000CancInterpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string next;
            var ln = "0000";
            var tg = "<cancNFe>";

            //O registro 0000 deve aparecer uma única vez.
            if (ctx.CountLine(ln) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", string.Format(InterpreterHelper.msgRepetLineNfe, ln));
            }

            next = "1000" + "C"; //obrigatório
            // An empty Next would pass IndexOf, which returns 0 for an empty string, so the
            // IsNullOrEmpty test is what makes a following record mandatory.
            if (next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", InterpreterHelper.msgFailedLineNext + next.Replace("C", ""));
            }

            return null;
        }

    }
}
