/*
 * Validates record 10000 in the combined layout. It allows at most one occurrence, requires a
 * previous record found in "0000CI", and requires a next record from the 10100/10150 list. The
 * first rule that fails returns its TransformError.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.DataCenter.NeutralFileManager.Entities.File;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe10000CanInuInterpreter : AbstractInterpreter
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

            previous = "0000" + "CI"; //obrigatório;	
            // Substring matching means a Previous of "0000" or "0000CI" is found in "0000CI"; an
            // empty Previous would also match at index 0.
            if (previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", InterpreterHelper.msgFailedLinePrevious + previous.Replace("CI", ""));
            }
            next = "10100" + "CI;" + "10150" + "CI"; //obrigatório;	
            if (next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                // Replace("CI","") turns "10100CI;10150CI" into "10100;10150", the code list shown
                // in the message.
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", InterpreterHelper.msgFailedLineNext + next.Replace("CI", ""));
            }

            return null;
        }

    }
}
