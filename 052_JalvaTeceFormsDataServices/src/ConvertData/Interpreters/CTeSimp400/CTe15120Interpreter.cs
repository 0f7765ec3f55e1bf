/*
 * Validates a repeatable 15120 record (<infUnidTransp>) that must be a child of 15100. The
 * preceding record may be the 15100 parent, another 15120 or one of 15121, 15122 and 15123. The
 * following one may be 15000, 15100, 15120, 15121, 15122 or 15900.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.Helper;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe15120Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "15120";
            string lineIdentification = "<infUnidTransp>";

            string fatherLine = "15100";
            // The parent is compared as an int: Convert.ToInt32("15100") gives 15100, which must
            // equal the parent node's LineNumber.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLine))
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", string.Format(InterpreterHelper.msgMissingFather, fatherLine));

            string validateBefore = "15120;15121;15122;15123;15100";
            string validateAfter = "15100";
            if (validateBefore.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", InterpreterHelper.msgFailedLinePrevious + validateAfter);

            // 15123 is absent from this list, so a 15120 cannot be followed directly by a 15123.
            validateAfter = "15000;15100;15120;15121;15122;15900";
            if (validateAfter.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", InterpreterHelper.msgFailedLineNext + validateAfter);

            return null;
        }
    }
}
