/*
 * Validates a layout 12010 line (node <enderEmit>), which must be a child of 12000 and come
 * directly after it. The following line may be 12100, 12200, 12300, 12400 or 13000. The first
 * failed rule returns a TransformError with the position, layout and node; null means the line is
 * accepted. No CountLine check is made for this layout.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe12010Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineLayout = "12010";
            string node = "<enderEmit>";

            //Verificar se o Pai é o esperado
            string parentExpected = "12000";
            // A null Parent fails just like a parent with another LineNumber; Convert.ToInt32
            // turns "12000" into 12000 for the comparison.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(parentExpected))
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", string.Format(InterpreterHelper.msgMissingFather, parentExpected));
            }

            // previousLine and text hold the same single code; text is used only to build the
            // message.
            string previousLine = "12000";
            string text = "12000";
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLinePrevious + text);
            }

            // previousLine is reused as the list of allowed next codes, while the message cites
            // 13000 alone; 13000 lets the later sections be skipped.
            previousLine = "12100;12200;12300;12400;13000";
            text = "13000";
            if (previousLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLineNext + text);
            }

            return null;
        }
    }
}
