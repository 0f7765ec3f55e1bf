/*
 * Validates a layout 11340 line (node <ObsCont>) under 11300. It has no CountLine check, and it
 * accepts 11340 both before and after itself, so consecutive 11340 lines pass. Its parent must be
 * 11300, its predecessor any line that may close an earlier 11300 sub-part, and its successor
 * 11340, 11350 or 12000.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe11340Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineLayout = "11340";
            string node = "<ObsCont>";

            //Verificar se o Pai é o esperado
            string parentExpected = "11300";
            // A null Parent fails just like a parent with another LineNumber; Convert.ToInt32
            // turns "11300" into 11300 for the comparison.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(parentExpected))
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", string.Format(InterpreterHelper.msgMissingFather, parentExpected));
            }

            // This list holds 11300 itself, the end of a 11310 or 11311 run, any time choice
            // ending a 11320 block, and 11340 for repeats; the message names only 11300.
            string previousLine = "11300;11310;11311;11327;11328;11329;11340";
            string text = "11300";
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLinePrevious + text);
            }

            // 11340 may be followed by another 11340, by 11350, or by 12000 when the 11300 block
            // ends; text only supplies the message code.
            string nextLine = "11340;11350;12000";
            text = "12000";
            if (nextLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLineNext + text);
            }

            return null;
        }
    }
}
