using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe12100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineLayout = "12100";
            string node = "<rem>";

            //Verificar se o Pai é o esperado
            string parentExpected = "11000";
            // Convert.ToInt32 turns "11000" into the int that Parent.LineNumber must equal; a null
            // Parent fails the same way as a different number.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(parentExpected))
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", string.Format(InterpreterHelper.msgMissingFather, parentExpected));
            }

            string previousLine = "12010";
            // Only 12010 is accepted as predecessor, so this line must come right after 12010.
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLinePrevious + previousLine);
            }

            string nextLine = "12110";
            // Because only 12110 may follow, every 12100 line must be followed by a 12110 line,
            // and an empty Next fails.
            if (nextLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLineNext + nextLine);
            }

            return null;
        }
    }
}
