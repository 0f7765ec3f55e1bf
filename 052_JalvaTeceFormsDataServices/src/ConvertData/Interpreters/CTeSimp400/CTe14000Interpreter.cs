/*
 * Validates the 14000 record (<infCarga>). It must be a direct child of the 00000 root, may appear
 * at most once, must come right after 13010 and must be followed by 14010. The first broken rule
 * yields a TransformError, and null signals success.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.Helper;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe14000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "14000";
            string lineIdentification = "<infCarga>";


            string fatherLine = "00000";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLine))
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", string.Format(InterpreterHelper.msgMissingFather, fatherLine));

            if (ctx.CountLine(lineNumber) > 1)
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", string.Format(InterpreterHelper.msgRepetLineCte, lineNumber));

            // validateBefore and validateAfter hold the same code here. The first drives the test
            // and the second only feeds the error message.
            string validateBefore = "13010";
            string validateAfter = "13010";
            if (validateBefore.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", InterpreterHelper.msgFailedLinePrevious + validateAfter);

            validateAfter = "14010";
            // Example: Next "14010" is found at index 0 and is non-empty, so the record passes.
            // Next "15000" gives -1 and fails.
            if (validateAfter.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", InterpreterHelper.msgFailedLineNext + validateAfter);

            return null;
        }
    }
}
