/*
 * Validates a 50150 <B2BDirectory> record against its place in the 50000 group: parent node 50000,
 * at most ten occurrences, an allowed previous record and an allowed next record. Rules are tried
 * in that order, and the first failure returns a TransformError; null means valid.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    /// <summary>
    /// Informacoes B2B Directory
    /// </summary>
    internal class CTe50150Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Informacoes B2B Directory
        /// </summary>
        /// <param name="engine"></param>
        /// <param name="ctx"></param>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string lineId = "50150";
            const string tag = "<B2BDirectory>";
            string lineFather = "50000"; // Informacoes Adicionais

            // Fails when there is no parent or the parent's LineNumber differs from 50000.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    string.Format(InterpreterHelper.msgMissingFather, lineFather));
            }

            // Up to ten 50150 lines are allowed; the eleventh makes CountLine return 11 and is
            // rejected.
            if (ctx.CountLine(lineId) > 10)
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    string.Format(InterpreterHelper.msgRepetLineCte, lineId));
            }

            const string LinesValidPrevious = "50000;50100;50110;50150";
            if (LinesValidPrevious.IndexOf(ctx.Previous) < 0)
            {
                // The message appends lineFather, 50000, rather than the list of accepted previous
                // codes.
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    InterpreterHelper.msgFailedLinePrevious + lineFather);
            }
            const string LinesValidNext = "10000;50150;50160;50200;50210;50240;50270;50271;50280;50290;61000";

            // An empty Next is found at index 0 and passes. Next 50100 returns -1 and fails, so
            // B2B records cannot follow a directory line.
            if (LinesValidNext.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;
        }
    }
}
