/*
 * Validates record 0000 of the combined cancellation and inutilization layout. A CountLine above 1
 * is rejected, and the following record must be found in the 10000/11000 list. It returns null
 * when both rules hold, otherwise a TransformError.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.DataCenter.NeutralFileManager.Entities.File;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe0000CanInuInterpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string next;
            var ln = "0000";
            var tg = "<nfeCancInut>";

            //O registro 0000 deve aparecer uma única vez.
            if (ctx.CountLine(ln) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", string.Format(InterpreterHelper.msgRepetLineNfe, ln));
            }

            // IndexOf is a substring search over the joined list, so "10000" or "10000CI" both
            // match. An empty Next also passes, because IndexOf of an empty string is 0.
            next = "10000" + "CI;" + "11000" + "CI";	//ambos oficiais, um para cancelamento e o outro para inutilização.
            if (next.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, ln, tg, "", InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }

    }
}
