/*
 * Checks the 13010 record (<enderToma>) against its neighbours. Its node's parent must be the
 * 13000 record, it may occur at most once, Previous must be 13000 and Next must be 14000. Each
 * failing test returns a TransformError at once, so later tests are skipped, and a null return
 * means all passed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.Helper;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe13010Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "13010";
            string lineIdentification = "<enderToma>";


            string fatherLine = "13000";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLine))
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", string.Format(InterpreterHelper.msgMissingFather, fatherLine));

            // CountLine is asked for this record's code, and a count above 1 means a repeated
            // 13010, which is rejected.
            if (ctx.CountLine(lineNumber) > 1)
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", string.Format(InterpreterHelper.msgRepetLineCte, lineNumber));

            string validateAfter = "13000";
            if (validateAfter.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", InterpreterHelper.msgFailedLinePrevious + validateAfter);

            validateAfter = "14000";
            // Next must both be found inside "14000" and be non-empty, so an empty or null Next is
            // refused.
            if (validateAfter.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", InterpreterHelper.msgFailedLineNext + validateAfter);

            return null;
        }
    }
}
