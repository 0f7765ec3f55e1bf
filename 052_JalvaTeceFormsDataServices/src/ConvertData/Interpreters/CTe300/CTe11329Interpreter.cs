using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe11329Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineLayout = "11329";
            string node = "<noInter>";

            //Verificar se o Pai é o esperado
            string parentExpected = "11320";
            // A null Parent fails just like a parent with another LineNumber; Convert.ToInt32
            // turns "11320" into 11320 for the comparison.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(parentExpected))
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", string.Format(InterpreterHelper.msgMissingFather, parentExpected));
            }

            string previousLine = "11321;11322;11323";
            // The predecessor must be a date choice, so the time line always sits second inside
            // the 11320 block.
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLinePrevious + previousLine);
            }

            // previousLine is reused as the list of allowed next codes, and nextLine is only the
            // message text.
            previousLine = "11340;11350;12000";
            string nextLine = "12000";
            if (previousLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLineNext + nextLine);
            }

            return null;
        }
    }
}
