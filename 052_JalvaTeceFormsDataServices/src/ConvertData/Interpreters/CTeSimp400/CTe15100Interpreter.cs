/*
 * Validates a 15100 record (<infNFe>) under a 15000 parent, with no limit on repeats. The previous
 * record may be the parent 15000, a 15010, another 15100 or any listed descendant of a 15100
 * (15110 to 15123). The next may be a new 15000, another 15100, a 15110 or 15120 child, or 15900.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.Helper;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe15100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "15100";
            string lineIdentification = "<infNFe>";

            string fatherLine = "15000";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLine))
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", string.Format(InterpreterHelper.msgMissingFather, fatherLine));

            // The order of codes in the string plays no part, because IndexOf only asks whether
            // Previous appears in it.
            string validateBefore = "15123;15122;15121;15120;15111;15110;15100;15010;15000";
            string validateAfter = "15000";
            if (validateBefore.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", InterpreterHelper.msgFailedLinePrevious + validateAfter);

            validateAfter = "15000;15100;15110;15120;15900";
            // Accepting 15000 here lets a 15000 group end on a 15100 record.
            if (validateAfter.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", InterpreterHelper.msgFailedLineNext + validateAfter);

            return null;
        }
    }
}
