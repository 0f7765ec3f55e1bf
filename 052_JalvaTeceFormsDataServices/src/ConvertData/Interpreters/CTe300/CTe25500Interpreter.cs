using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    /// <summary>
    /// Autorização de acesso ao XML
    /// </summary>
    internal class CTe25500Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Autorização de acesso ao XML
        /// </summary>
        /// <remarks>
        /// 1,10 – OPCIONAL falso
        /// 1 – Técnico que montou o CT-e
        /// 1,00 – OPCIONAL: Pessoas que poderão ter acesso ao XML do CT-e pela SEFAZ. Observação: poderão ser informados até no máximo 10 (dez) av de CPF e CNPJ.
        /// </remarks>
        /// <param name="engine"></param>
        /// <param name="ctx"></param>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string lineId = "25500";
            const string tag = "<autXML>";
            // The XML-access authorisation record must hang directly under 11000.
            string lineFather = "11000"; // Informacoes Administrativas

            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    string.Format(InterpreterHelper.msgMissingFather, lineFather));
            }

            // This covers the ends of the 15000 groups, 23000, 25000, 26000, and 25500 itself.
            // Including 25500 lets it repeat one after another.
            const string LinesValidPrevious = "16000;16210;17200;17300;17310;18000;18050;18100;18110;18123;18126;19000;19100;19111;20000;20500;20510;"+
                "22000;22050;22052;22056;22100;22109;22111;22112;22113;22200;22310;23000;25000;25500;26000";

            // Because matching is by substring, any id listed here passes, for example 22100.
            if (LinesValidPrevious.IndexOf(ctx.Previous) < 0)
            {
                // Unlike the checks that use a separate message list, this error shows the full
                // accepted list.
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    InterpreterHelper.msgFailedLinePrevious + LinesValidPrevious);
            }
            // 25500 may repeat, and 26000 may follow it, so 25500 and 26000 can alternate under
            // these two checks.
            const string LinesValidNext = "10000;25500;26000;50000;61000";

            // No repeat count is checked here, so a limit on authorised documents is not enforced
            // by this method.
            if (LinesValidNext.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;
        }
    }
}
