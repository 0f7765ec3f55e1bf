/*
 * Validates a 50160 <B2BPDFDirectory> record. Its parent node must be 50000, it may occur at most
 * ten times, and its previous and next records must appear in the listed code strings. The first
 * rule broken returns a TransformError, and null means the line passes.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    /// <summary>
    /// B2B PDF directory
    /// </summary>
    internal class CTe50160Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// B2B PDF directory
        /// </summary>
        /// <param name="engine"></param>
        /// <param name="ctx"></param>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string lineId = "50160";
            const string tag = "<B2BPDFDirectory>";
            string lineFather = "50000"; // Informacoes Adicionais

            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    string.Format(InterpreterHelper.msgMissingFather, lineFather));
            }

            // Same ten-occurrence cap as 50150: a count of 10 passes and 11 fails.
            if (ctx.CountLine(lineId) > 10)
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    string.Format(InterpreterHelper.msgRepetLineCte, lineId));
            }

            // Adds 50160 itself, so consecutive PDF directory lines are allowed after any of the
            // earlier 50000 children.
            const string LinesValidPrevious = "50000;50100;50110;50150;50160";
            if (LinesValidPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    InterpreterHelper.msgFailedLinePrevious + lineFather);
            }
            // 50150 is absent, so once a 50160 appears no further 50150 may follow. An empty Next
            // passes at index 0.
            const string LinesValidNext = "10000;50160;50200;50210;50240;50270;50271;50280;50290;61000";

            if (LinesValidNext.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;
        }
    }
}
