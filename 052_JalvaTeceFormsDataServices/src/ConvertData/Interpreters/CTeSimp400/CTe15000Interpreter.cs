/*
 * Validates a 15000 record (<Det>), which has no CountLine limit and so may repeat. It must sit
 * under the 00000 root. The record before it may be 14010, another 15000 or any of the listed
 * 151xx and 152xx records, and the record after it must be 15000, 15010, 15100 or 15200.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.Helper;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe15000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "15000";
            string lineIdentification = "<Det>";

            string fatherLine = "00000";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLine))
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", string.Format(InterpreterHelper.msgMissingFather, fatherLine));

            // With this wide list, a new 15000 may follow a 151xx or 152xx record as well as 14010
            // or an earlier 15000. 15010 is not in it.
            string validateBefore = "15100;15110;15111;15120;15121;15122;15123;15200;15210;15000;14010";
            string validateAfter = "14010";
            if (validateBefore.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", InterpreterHelper.msgFailedLinePrevious + validateAfter);

            validateAfter = "15000;15010;15100;15200";
            // An empty Next fails, so a 15000 cannot be the last record seen by ctx.
            if (validateAfter.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", InterpreterHelper.msgFailedLineNext + validateAfter);

            return null;
        }
    }
}
