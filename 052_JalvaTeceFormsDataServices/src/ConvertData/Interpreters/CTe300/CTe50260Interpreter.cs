/*
 * Checks that a 50260 <ContingencyPrinterKey> record has the 50000 node as parent and that its
 * previous and next records come from the listed codes. It returns a TransformError for the first
 * failing rule and null otherwise.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    /// <summary>
    /// Controle ERP
    /// </summary>
    internal class CTe50260Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Controle ERP
        /// </summary>
        /// <param name="engine"></param>
        /// <param name="ctx"></param>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string lineId = "50260";
            const string tag = "<ContingencyPrinterKey>";
            string lineFather = "50000"; // Informacoes Adicionais

            // The parent must exist and have LineNumber 50000.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    string.Format(InterpreterHelper.msgRepetLineNfe, lineId));
            }

            // Accepts 50240 and 50250 before it but not 50260, so the record cannot appear twice
            // in a row.
            const string LinesValidPrevious = "50000;50100;50110;50150;50160;50200;50210;50210;50240;50250";
            if (LinesValidPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    InterpreterHelper.msgFailedLinePrevious + lineFather);
            }
            // Next must be a later record in the 50000 group or one of the listed codes. Next
            // 50250 returns -1 and fails, while an empty Next passes.
            const string LinesValidNext = "10000;50270;50271;50280;50290;610000";

            if (LinesValidNext.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;
        }
    }
}
