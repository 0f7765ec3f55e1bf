/*
 * Validates a 16210 record (<emiOcc>), which must be a child of 16200 and come right after it. The
 * next record may be another 16200 or one of 19000, 20000 and 21000.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.Helper;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe16210Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "16210";
            string lineIdentification = "<emiOcc>";

            string fatherLine = "16200";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLine))
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", string.Format(InterpreterHelper.msgMissingFather, fatherLine));

            string validateBefore = "16200";
            // Here the message appends validateBefore, the only list used by the previous-record
            // test.
            if (validateBefore.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", InterpreterHelper.msgFailedLinePrevious + validateBefore);

            string validateAfter = "16200;19000;20000;21000";
            // Unlike its siblings, this test has no IsNullOrEmpty clause. Its error uses
            // msgFailedLineOptionalNext without appending a code list.
            if (validateAfter.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", InterpreterHelper.msgFailedLineOptionalNext);

            return null;
        }
    }
}
