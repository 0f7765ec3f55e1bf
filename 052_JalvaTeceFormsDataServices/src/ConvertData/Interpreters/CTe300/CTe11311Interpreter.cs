/*
 * Validates a layout 11311 line (node <pass>). Unlike its neighbours it has no CountLine check,
 * and both its previous and next lists include 11311 itself, so a run of consecutive 11311 lines
 * after one 11310 passes. The first failed check returns a TransformError, and null means the line
 * is accepted.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe11311Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineLayout = "11311";
            string node = "<pass>";

            // Accepting 11311 as predecessor is what lets the second and later lines of a run
            // pass; the message cites only 11310.
            string previousLine = "11310;11311";
            string text = "11310";
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLinePrevious + text);
            }

            // After the run, the next line may be another 11311, a later 11300 sub-line, or 12000.
            previousLine = "11311;11320;11340;11350;12000";
            text = "12000";
            if (previousLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLineNext + text);
            }

            return null;
        }
    }
}
