using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    /// <summary>
    /// Informações de anulação do CT-e para situação futura, ou seja, esta nota fiscal poderá ser cancelada em um momento futuro.
    /// </summary>
    internal class CTe25000Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Informações de anulação do CT-e para situação futura, ou seja, esta nota fiscal poderá ser cancelada em um momento futuro.
        /// </summary>
        /// <remarks>
        /// 0,10 – OPCIONAL falso
        /// 19 – Informações do comprovante de entrada referente ao Conhecimento normal
        /// 2,00 – OPCIONAL: O tag <infCteAnuEnt> (Informações de anulação do CT-e) deve ser descrito sempre que for necessário anular um CT-e, ou seja, desconsiderar o valor da prestação do serviço.
        /// </remarks>
        /// <param name="engine"></param>
        /// <param name="ctx"></param>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            // Id and tag placed into each error raised for this record.
            const string lineId = "25000";
            const string tag = "<infCteAnuEnt>";
            // The annulment record shares the 11000 parent with 23000, and both checks use the
            // same previous and next lists.
            string lineFather = "11000"; // Informacoes do CTe Normal e complementar

            // The parent check runs first, so a misplaced record reports the missing-father
            // message instead of an order error.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    string.Format(InterpreterHelper.msgMissingFather, lineFather));
            }

            // These are the same 14xxx predecessors as 23000, so 23000 itself is not accepted
            // before 25000. The two records therefore cannot sit next to each other in either
            // order.
            const string LinesValidPrevious = "14100;14120;14145;14160;14190;14200;14210;14300;14400";
            // Used only to build the error text. 14300 and 14400 are accepted even though they are
            // not listed here.
            const string LinesCalic = "14100;14120;14145;14160;14190;14200;14210";

            if (LinesValidPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    InterpreterHelper.msgFailedLinePrevious + LinesCalic);
            }
            // After 25000 only 10000, 25500, 26000, 50000 or 61000 may follow.
            const string LinesValidNext = "10000;25500;26000;50000;61000";

            if (LinesValidNext.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;
        }
    }
}
