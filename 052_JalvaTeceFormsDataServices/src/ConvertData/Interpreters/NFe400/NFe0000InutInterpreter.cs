/*
 * Checks record 0000 of the inutilization layout: it may appear once, and it must be followed by
 * 1000I, each failure giving its own TransformError.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.DataCenter.NeutralFileManager.Entities.File;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe0000InutInterpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string next;
            var ln = "0000";
            var tg = "<inutNFe>";

            //O registro 0000 deve aparecer uma única vez.
            if (ctx.CountLine(ln) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", string.Format(InterpreterHelper.msgRepetLineNfe, ln));
            }

            // Only one code is allowed, so the joined-list form used elsewhere reduces to the
            // single string "1000I".
            next = "1000" + "I"; //obrigatório
            if (next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", InterpreterHelper.msgFailedLineNext + next.Replace("I", ""));
             }

            return null;
        }

    }
}
