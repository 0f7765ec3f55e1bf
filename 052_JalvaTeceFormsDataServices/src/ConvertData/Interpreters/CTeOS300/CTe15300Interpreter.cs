/*
 * Checks where a 15300 record line (tag <seg>) may sit in the input. Its parent node must be a
 * 15000, the line before it one of four codes, and the line after it one of a fixed set. Check
 * returns null when every rule holds. Otherwise it returns the TransformError of the first rule
 * that fails, so the order of the three checks decides which message is shown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    class CTe15300Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string registro = "15300";
            string tag = "<seg>";
            string fatherLine = "15000";

            // The parent is compared as a number, so fatherLine must stay a string that parses as
            // an integer.
            if (ctx.NodeCheck.Parent == null ||
                ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLine))
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag,
                    "", String.Format(InterpreterHelper.msgMissingFather, fatherLine));
            }

            // 15300 is in both this list and the next-line list, so consecutive 15300 lines are
            // accepted.
            string linesPrevious = "15100;15110;15200;15300";
            if (linesPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLinePrevious + linesPrevious);
            }

            linesPrevious = "10000;15300;15400;22000;23000;25500;26000;50000;61000";
            // IsNullOrEmpty rejects the end of the file. Without it, an empty Next would match at
            // index 0 of the list and pass.
            if (linesPrevious.IndexOf(ctx.Next) < 0 ||
                String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLineNext + linesPrevious);
            }

            return null;
        }
    }
}
