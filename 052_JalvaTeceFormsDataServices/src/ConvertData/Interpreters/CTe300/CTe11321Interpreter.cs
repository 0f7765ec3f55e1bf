using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe11321Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineLayout = "11321";
            string node = "<semData>";

            //Verificar se o Pai é o esperado
            string parentExpected = "11320";
            // A null Parent fails just like a parent with another LineNumber; Convert.ToInt32
            // turns "11320" into 11320 for the comparison.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(parentExpected))
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", string.Format(InterpreterHelper.msgMissingFather, parentExpected));
            }

            string previousLine = "11320";
            // Since the only accepted predecessor is 11320, this date line must come directly
            // after its parent, ahead of any time line.
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLinePrevious + previousLine);
            }

            string nextLine = "11327;11328;11329";
            // Any code other than a time line fails here, so a date line cannot end the input or
            // be followed by a second date line.
            if (nextLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLineNext + nextLine);
            }

            return null;
        }
    }
}
