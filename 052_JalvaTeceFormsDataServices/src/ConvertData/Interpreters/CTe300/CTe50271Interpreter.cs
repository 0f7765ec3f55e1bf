/*
 * Checks that a 50271 <BloquearImpressao> record has parent node 50000, follows one of the listed
 * codes and is followed by 10000, 50280, 50290 or 61000. Each rule returns a TransformError when
 * broken, and null is returned when all pass.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    /// <summary>
    /// Controle ERP
    /// </summary>
    internal class CTe50271Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Controle ERP
        /// </summary>
        /// <param name="engine"></param>
        /// <param name="ctx"></param>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string lineId = "50271";
            const string tag = "<BloquearImpressao>";
            string lineFather = "50000"; // Informacoes Adicionais

            // The parent must be the 50000 node; otherwise validation stops with this error.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    string.Format(InterpreterHelper.msgRepetLineNfe, lineId));
            }

            // Same previous set as 50270, which leaves out 50270 itself, so the two records cannot
            // be adjacent.
            const string LinesValidPrevious = "50000;50100;50110;50150;50160;50200;50210;50210;50240;50250;50260";
            if (LinesValidPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    InterpreterHelper.msgFailedLinePrevious + lineFather);
            }
            // Next 50280 is found at index 6 and passes. Next 50271 returns -1, so the record
            // cannot repeat.
            const string LinesValidNext = "10000;50280;50290;61000";
            if (LinesValidNext.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;
        }
    }
}
