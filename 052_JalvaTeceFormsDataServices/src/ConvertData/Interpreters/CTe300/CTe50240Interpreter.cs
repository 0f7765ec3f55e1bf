/*
 * Checks placement of a 50240 record, reported with tag <ErpControl>, under the 50000 node.
 * Parent, previous record and next record are tested in turn, and the first failure returns a
 * TransformError; null means valid.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    /// <summary>
    /// Controle ERP
    /// </summary>
    internal class CTe50240Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Controle ERP
        /// </summary>
        /// <param name="engine"></param>
        /// <param name="ctx"></param>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            // The id and tag are written as literals in each error rather than held in constants.
            string lineFather = "50000"; // Informacoes Adicionais

            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
            {
                return new TransformError(ctx.ActualLine + 1, "50240", "<ErpControl>", string.Empty,
                    string.Format(InterpreterHelper.msgRepetLineNfe, "50240"));
            }

            // Does not include 50240 itself, so two 50240 lines in a row are rejected.
            const string LinesValidPrevious = "50000;50100;50110;50150;50160;50200;50210";
            if (LinesValidPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, "50240", "<ErpControl>", string.Empty,
                    InterpreterHelper.msgFailedLinePrevious + lineFather);
            }
            // 50200 and 50210 are not listed, so those records must come before 50240. An empty
            // Next passes.
            const string LinesValidNext = "10000;50250;50260;50270;50271;50280;50290;61000";

            if (LinesValidNext.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, "50240", "<ErpControl>", string.Empty,
                    InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;
        }
    }
}
