using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    /// <summary>
    /// Informações do CT-e complementado
    /// </summary>
    internal class CTe23000Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Informações do CT-e complementado
        /// </summary>
        /// <remarks>
        /// 0,10 – OPCIONAL falso
        /// 4 – Informações CT-e complementado
        /// 1,00 – OPCIONAL: O tag <infCTeComp> deve ser descrito se for informada a série da nota do CT-e a ser complementado.
        /// </remarks>
        /// <param name="engine"></param>
        /// <param name="ctx"></param>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            // Id and tag reported by each error in this check.
            const string lineId = "23000";
            const string tag = "<infCTeComp>";
            // The complemented-CT-e record hangs under 11000, not under 15000 like the
            // globalised-service records.
            string lineFather = "11000"; // Informacoes do CTe Normal e complementar

            // If the parent is missing or is not 11000, the check stops here and the order checks
            // are skipped.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    string.Format(InterpreterHelper.msgMissingFather, lineFather));
            }

            // Only records from the 14xxx range may come directly before 23000. 14300 and 14400
            // are accepted but not shown in the message.
            const string LinesValidPrevious = "14100;14120;14145;14160;14190;14200;14210;14300;14400";
            // Error text only. 14300 and 14400 are left out of it while still being accepted.
            const string LinesCalic = "14100;14120;14145;14160;14190;14200;14210";

            if (LinesValidPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    InterpreterHelper.msgFailedLinePrevious + LinesCalic);
            }
            // After 23000 only a closing or later top-level record may follow, so 23000 cannot
            // repeat back to back.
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
