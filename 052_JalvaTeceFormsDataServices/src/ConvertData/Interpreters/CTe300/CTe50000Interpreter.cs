/*
 * Validates where a 50000 record, the <dadosAdic> group, may sit in the CT-e text layout. It must
 * hang under an 11000 node, occur once, follow one of the listed records and be followed by one of
 * its child records. Checks run in a fixed order and the first failure is returned as a
 * TransformError, while null means the line is accepted.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.Util;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    /// <summary>
    /// Informações Suplementares do CT-e
    /// </summary>
    internal class CTe50000Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Informações Suplementares do CT-e
        /// </summary>
        /// <param name="engine"></param>
        /// <param name="ctx"></param>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string lineId = "50000";
            const string tag = "<dadosAdic>";
            string lineFather = "11000"; // Informacoes Administrativas

            // The parent must exist and be the 11000 node, so a 50000 with no parent fails here
            // before any other rule.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    string.Format(InterpreterHelper.msgMissingFather, lineFather));
            }

            // Only one 50000 is allowed, so a second occurrence makes CountLine exceed 1 and is
            // rejected.
            if (ctx.CountLine(lineId) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    string.Format(InterpreterHelper.msgRepetLineCte, lineId));
            }

            const string LinesValidPrevious = "16000;16210;17100;17200;17310;18000;18050;18100;18110;18123;18126;19000;19100;19110;"
                + "19111;20000;20500;20510;22000;22050;22052;22056;22109;22111;22112;22113;22200;22310;23000;25000;25500;26000";
            // The error text lists only this shorter set, not every accepted previous code.
            const string LinesCalic = "16000;17100;17200;18000;19000;20000;20500;23000;25000";

            if (LinesValidPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    InterpreterHelper.msgFailedLinePrevious + LinesCalic);
            }
            const string LinesValidNext = "50100;50150;50160;50200;50210;50240;50250;50260;50270;50271;50280;50290";

            // An empty or missing next line fails here, so 50000 can never be the last record. For
            // example, Next "50150" is found at index 6 and passes, while "61000" returns -1 and
            // fails.
            if (string.IsNullOrEmpty(ctx.Next) || LinesValidNext.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    InterpreterHelper.msgFailedLineNext + LinesValidNext);
            }
            return null;
        }
    }
}
