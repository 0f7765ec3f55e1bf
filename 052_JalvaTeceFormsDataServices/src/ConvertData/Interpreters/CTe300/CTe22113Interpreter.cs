using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    /// <summary>
    /// Detalhe de Informações da Nota de Serviço Globalizado
    /// </summary>
    internal class CTe22113Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Detalhe de Informações da Nota de Serviço Globalizado
        /// </summary>
        /// <remarks>
        /// 3,00 – OBRIGATÓRIO: Caso o tomador do serviço seja um órgão público ou pessoa física ou desconhecido (dependendo do tipo de operação).
        /// </remarks>
        /// <param name="engine"></param>
        /// <param name="ctx"></param>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            // The record id reported in every error from this check, and the key used to match
            // this record type.
            const string lineId = "22113";
            const string tag = "<refCte>";
            string lineFather = "22110";

            // A 22113 record must sit under a 22110 record. A record with no parent at all also
            // fails here, before the order checks run.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    string.Format(InterpreterHelper.msgMissingFather, lineFather));
            }

            // IndexOf is a substring search, so a previous id passes if its text appears anywhere
            // in this string. A null Previous would make IndexOf throw.
            string LinesValidPrevious = "22110";
            string LinesValidNext = "10000;22200;22300;25500;26000;50000;61000";

            // Only the 22110 parent may come directly before this record, so it cannot follow
            // itself.
            if (LinesValidPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    InterpreterHelper.msgFailedLinePrevious + LinesValidPrevious);
            }

            // The next record must close this group or open a later one: 10000, 22200, 22300,
            // 25500, 26000, 50000 or 61000.
            if (LinesValidNext.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;
        }
    }
}
