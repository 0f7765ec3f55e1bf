/*
 * Validates a layout 12110 line (node <enderReme>), which must be a child of 12100 and follow it
 * directly. The next line must be 12200, 12300, 12400 or 13000. The first failed rule returns a
 * TransformError, and null means the line is accepted; no repetition check is made for this
 * layout.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe12110Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineLayout = "12110";
            string node = "<enderReme>";

            //Verificar se o Pai é o esperado
            string parentExpected = "12100";
            // A null Parent fails just like a parent with another LineNumber; Convert.ToInt32
            // turns "12100" into 12100 for the comparison.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(parentExpected))
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", string.Format(InterpreterHelper.msgMissingFather, parentExpected));
            }

            string previousLine = "12100";
            // Accepting only 12100 here, together with the 12100 interpreter accepting only 12110
            // as next, keeps the two lines together as a pair.
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLinePrevious + previousLine);
            }

            string nextLine = "12200;12300;12400;13000";
            // Worked case: a Next of 12400 is found at index 12 of this string and passes, while a
            // Next of 12110 is absent and fails.
            if (nextLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLineNext + nextLine);
            }

            return null;
        }
    }
}
