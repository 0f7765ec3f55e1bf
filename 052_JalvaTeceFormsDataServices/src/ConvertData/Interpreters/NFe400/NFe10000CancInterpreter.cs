/*
 * Validates record 10000 for the cancellation layout, where it follows 1100 rather than 0000. It
 * must occur once, its previous record must be in "1100C", and a next record among 10100C and
 * 10150C is required.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.DataCenter.NeutralFileManager.Entities.File;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe10000CancInterpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string previous;
            string next;
            var ln = "10000";
            var tg = "<dadosAdic>";

            //O registro 10000 deve aparecer uma única vez.
            if (ctx.CountLine(ln) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", string.Format(InterpreterHelper.msgRepetLineNfe, ln));
            }

            // The only accepted predecessor is 1100, so in this layout 10000 comes after the
            // 1000/1100 pair.
            previous = "1100" + "C"; //obrigatório
            if (previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", InterpreterHelper.msgFailedLinePrevious + previous.Replace("C", ""));
            }
            next = "10100" + "C;" + "10150" + "C"; //obrigatório;	
            if (next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                // Stripping C leaves "10100;10150" in the message. An empty Next is caught by the
                // IsNullOrEmpty half, since IndexOf("") alone returns 0.
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", InterpreterHelper.msgFailedLineNext + next.Replace("C", ""));
            }

            return null;
        }

    }
}
