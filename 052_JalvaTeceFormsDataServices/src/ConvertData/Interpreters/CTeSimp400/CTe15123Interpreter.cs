/*
 * Validates a repeatable 15123 record (<lacUnidCarga>) whose parent must be 15122. It must follow
 * 15122 or another 15123, and be followed by 15000, 15100, 15120, 15122, 15123 or 15900. Any
 * failed rule returns a TransformError at once.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.Helper;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe15123Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "15123";
            string lineIdentification = "<lacUnidCarga>";

            string fatherLine = "15122";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLine))
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", string.Format(InterpreterHelper.msgMissingFather, fatherLine));

            string validateBefore = "15123;15122";
            string validateAfter = "15122";
            if (validateBefore.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", InterpreterHelper.msgFailedLinePrevious + validateAfter);

            // 15121 is not in this list, so a 15123 cannot be followed directly by a 15121.
            validateAfter = "15000;15100;15120;15122;15123;15900";
            if (validateAfter.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", InterpreterHelper.msgFailedLineNext + validateAfter);

            return null;
        }
    }
}
