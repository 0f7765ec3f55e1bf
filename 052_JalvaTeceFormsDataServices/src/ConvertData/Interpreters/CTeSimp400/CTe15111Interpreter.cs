/*
 * Validates a repeatable 15111 record (<lacUnidCarga>) whose parent must be 15110. It may follow
 * 15110 or another 15111, and may be followed by 15000, 15100, 15110, 15111 or 15900. A failed
 * rule returns a TransformError, and null means accepted.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.Helper;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe15111Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "15111";
            string lineIdentification = "<lacUnidCarga>";

            string fatherLine = "15110";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLine))
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", string.Format(InterpreterHelper.msgMissingFather, fatherLine));

            // This list is comma-separated while its siblings use semicolons. Since IndexOf
            // searches raw text, "15110" still matches, at index 6.
            string validateBefore = "15111,15110";
            string validateAfter = "15110";
            if (validateBefore.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", InterpreterHelper.msgFailedLinePrevious + validateAfter);

            validateAfter = "15000;15100;15110;15111;15900";
            if (validateAfter.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", InterpreterHelper.msgFailedLineNext + validateAfter);

            return null;
        }
    }
}
