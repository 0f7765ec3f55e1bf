using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    /// <summary>
    /// Chave do CT-e Multimodal vinculado
    /// </summary>
    internal class CTe22310Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Chave do CT-e Multimodal vinculado
        /// </summary>
        /// <remarks>
        /// 1,10 – OPÇCIONAL - falso
        /// 2 – Chave do CT-e vinculado
        /// 2,00 – OPCIONAL: O tag<infCTeMultimodal> deve ser descrito se houver serviço de redespacho vinculado.
        /// </remarks>
        /// <param name="engine"></param>
        /// <param name="ctx"></param>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string lineId = "22310";
            const string tag = "<infCTeMultimodal>";
            // 22310 is only valid as a child of the 22300 group record.
            string lineFather = "22300"; // Informacoes do CTe vinculado para serviço globalizado

            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    string.Format(InterpreterHelper.msgMissingFather, lineFather));
            }

            // The first 22310 follows its 22300 parent, and each later one follows another 22310.
            // This lets the record repeat with no upper count checked here.
            const string LinesValidPrevious = "22300;22310";
            // The same ids as the accepted list, repeated only for the error message.
            const string LinesCalic = "22300;22310";

            if (LinesValidPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    InterpreterHelper.msgFailedLinePrevious + LinesCalic);
            }
            // 22310 may repeat, or be followed by a record that closes the 22300 group: 10000,
            // 25500, 26000, 50000 or 61000.
            const string LinesValidNext = "10000;22310;25500;26000;50000;61000";

            // The optional-next message carries no list of the allowed ids.
            if (LinesValidNext.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;
        }
    }
}
