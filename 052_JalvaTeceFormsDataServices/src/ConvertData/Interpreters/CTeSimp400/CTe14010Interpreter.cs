/*
 * Validates each 14010 record (<infQ>). Unlike the single-occurrence records, it has no CountLine
 * limit and may repeat. Its parent must be 14000, the record before it one of 14010, 14000 or
 * 15000, and the record after it 14010 or 15000.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.Helper;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe14010Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "14010";
            string lineIdentification = "<infQ>";


            string fatherLine = "14000";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLine))
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", string.Format(InterpreterHelper.msgMissingFather, fatherLine));

            // The lists are semicolon-joined text searched with IndexOf, so membership means
            // Previous occurs somewhere in the string. For example, "14000" is found at index 6.
            string validateBefore = "14010;14000;15000";
            string validateAfter = "14010;14000;15000";
            if (validateBefore.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", InterpreterHelper.msgFailedLinePrevious + validateAfter);

            // The same variable is reused for the following-record test, which now accepts 14010
            // or 15000.
            validateBefore = "14010;15000";
            validateAfter = "15000";
            if (validateBefore.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", InterpreterHelper.msgFailedLineNext + validateAfter);

            return null;
        }
    }
}
