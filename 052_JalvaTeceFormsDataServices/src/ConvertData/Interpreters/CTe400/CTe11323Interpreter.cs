using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe11323Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "11323";
            string tag = "<noPeriodo>";

            string fatherImpedMsg = "11320";
            string fatherImped = "11320";
            // If the node has no parent, or the parent's LineNumber is not 11320, the method stops
            // here before any ordering check.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(fatherImped))
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", string.Format(InterpreterHelper.msgMissingFather, fatherImpedMsg));
            }

            string firstExpected = "11320";
            string firstExpectedMsg = firstExpected;
            // Only 11320 directly before this line is accepted; any other previous code fails with
            // msgFailedLinePrevious plus "11320".
            if (firstExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + firstExpectedMsg);
            }

            // The successor must come from the time group, which is the second choice group that
            // 11320 checks among its children.
            string nextExpected = "11327;11328;11329";
            string nextExpectedMsg = nextExpected;
            if (nextExpected.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + nextExpectedMsg);
            }

            return null;
        }
    }
}
