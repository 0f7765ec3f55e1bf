/*
 * Validates a layout 11350 line (node <ObsFisco>), the last sub-part under 11300. Its parent must
 * be 11300, the line before it may be 11300 or any line that can end an earlier sub-part,
 * including 11340 and 11350, and the line after it must be 11350 or 12000. No CountLine check is
 * made, so consecutive 11350 lines pass.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe11350Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineLayout = "11350";
            string node = "<ObsFisco>";

            //Verificar se o Pai é o esperado
            string parentExpected = "11300";
            // A null Parent fails just like a parent with another LineNumber; Convert.ToInt32
            // turns "11300" into 11300 for the comparison.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(parentExpected))
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", string.Format(InterpreterHelper.msgMissingFather, parentExpected));
            }

            // The same predecessors as for 11340 plus 11340 itself and 11350 for repeats; the
            // message names only 11300.
            string previousLine = "11300;11310;11311;11327;11328;11329;11340;11350";
            string text = "11300";
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLinePrevious + text);
            }

            // 11340 is missing from this list, so once a 11350 line appears no 11340 line may come
            // after it within the block.
            string nextLine = "11350;12000";
            text = "12000";
            if (nextLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLineNext + text);
            }

            return null;
        }
    }
}
