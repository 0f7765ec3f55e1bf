/*
 * Validates a 15010 record (<Comp>), a repeatable child of 15000 with no count limit. It must
 * follow the 15000 or another 15010, and be followed by another 15010, a 15100 or a 15200. Any
 * broken rule returns a TransformError, and success returns null.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.Helper;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe15010Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "15010";
            string lineIdentification = "<Comp>";

            string fatherLine = "15000";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLine))
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", string.Format(InterpreterHelper.msgMissingFather, fatherLine));

            string validateBefore = "15010;15000";
            string validateAfter = "15000";
            if (validateBefore.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", InterpreterHelper.msgFailedLinePrevious + validateAfter);

            // 15000 is not accepted as Next, so a 15000 group holding 15010 records must continue
            // with 15100 or 15200 after the last one.
            validateAfter = "15010;15100;15200";
            if (validateAfter.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", InterpreterHelper.msgFailedLineNext + validateAfter);

            return null;
        }
    }
}
