using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    /// <summary>
    /// Informações do CTe vinculado para serviço globalizado
    /// </summary>
    internal class CTe22300Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Informações do CTe vinculado para serviço globalizado
        /// </summary>
        /// <remarks>
        /// 0,10 – OPÇCIONAL - falso
        /// 9 – Informações da NFe vinculada
        /// 2,00 – OPCIONAL: O tag <infServVinc> deve ser descrito se houver serviço globalizado vinculado.
        /// </remarks>
        /// <param name="engine"></param>
        /// <param name="ctx"></param>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            // Id and tag used in every error raised below.
            const string lineId = "22300";
            const string tag = "<infServVinc>";
            string lineFather = "15000"; // Infromaçes do CTe

            // 22300 belongs directly under the 15000 record, the same parent as 22200.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    string.Format(InterpreterHelper.msgMissingFather, lineFather));
            }

            // This is the 22200 list plus 22200 itself, so 22300 may follow the globalised-service
            // record.
            const string LinesValidPrevious = "16000;16210;17200;17300;17310;18000;18050;18100;18110;18123;18126;19000;19100;19111;"
                + "20000;20500;20510;22000;22050;22052;22056;22109;22111;22112;22113;22200";
            // Used only to build the error text, and shorter than the list that is actually
            // accepted.
            const string LinesCalic = "16000;17200;18000;19000;20000;20500";

            if (LinesValidPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    InterpreterHelper.msgFailedLinePrevious + LinesCalic);
            }
            // The next record must be 22310. A 22300 with no 22310 child after it is rejected, so
            // this group is never empty.
            const string LinesValidNext = "22310";

            if (string.IsNullOrEmpty(ctx.Next) || LinesValidNext.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;
        }
    }
}
