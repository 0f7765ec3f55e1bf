/*
 * Checks the position of a 50200 <obsDadosAdic> record inside the 50000 group. The parent must be
 * the 50000 node, and the previous and next records must be among the listed codes. It returns a
 * TransformError for the first rule broken, or null.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    /// <summary>
    /// Informações extendidas
    /// </summary>
    internal class CTe50200Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Informações extendidas
        /// </summary>
        /// <param name="engine"></param>
        /// <param name="ctx"></param>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string lineId = "50200";
            const string tag = "<obsDadosAdic>";
            string lineFather = "50000"; // Informacoes Adicionais

            // The parent check runs first, so a line under the wrong node reports only the
            // missing-father error.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    string.Format(InterpreterHelper.msgMissingFather, lineFather));
            }

            // Includes 50200 and 50210, so these two records may repeat and interleave in any
            // order.
            const string LinesValidPrevious = "50000;50100;50110;50150;50160;50200;50210";
            if (LinesValidPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    InterpreterHelper.msgFailedLinePrevious + lineFather);
            }
            // Unlike the 50240 list, this one lets 50250 and 50260 follow directly. An empty Next
            // passes.
            const string LinesValidNext = "10000;50200;50210;50240;50250;50260;50270;50271;50280;50290;61000";

            if (LinesValidNext.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;
        }
    }
}
