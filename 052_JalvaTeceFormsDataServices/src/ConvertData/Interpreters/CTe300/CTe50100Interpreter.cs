/*
 * Checks placement of a 50100 <B2B> record. Its parent node must be 50000, the previous record one
 * of 50000, 50100 or 50110, and the next record one of the listed codes. The first failing rule
 * yields a TransformError, otherwise null.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    /// <summary>
    /// Informacoes B2B
    /// </summary>
    internal class CTe50100Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Informacoes B2B
        /// </summary>
        /// <param name="engine"></param>
        /// <param name="ctx"></param>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string LineCheck = "50100";
            const string tag = "<B2B>";
            const string lineFather = "50000";

            // A missing parent, or one whose LineNumber is not 50000, stops validation here.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
            {
                return new TransformError(ctx.ActualLine + 1, LineCheck, tag, string.Empty,
                    string.Format(InterpreterHelper.msgMissingFather, lineFather));
            }

            // Includes 50100 itself and 50110, so consecutive B2B records, each optionally
            // followed by a 50110, are allowed.
            const string LinesValidPrevious = "50000;50100;50110";
            const string LinesCalic = "50000;50100;50110";

            if (LinesValidPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, LineCheck, tag, string.Empty,
                    InterpreterHelper.msgFailedLinePrevious + LinesCalic);
            }
            const string LinesValidNext = "10000;50100;50110;50150;50160;50200;50210;50240;50250;50260;50270;50271;50280;50290;61000";

            // The next record is optional: an empty Next passes because IndexOf returns 0 for an
            // empty search string.
            if (LinesValidNext.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, LineCheck, tag, string.Empty,
                    InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;
        }
    }
}
