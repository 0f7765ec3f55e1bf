/*
 * Checks where an <enderReme> line (12110) may sit. Its parent must be 12100, and it must directly
 * follow 12100. It may be followed by 12200, 12300, 12400 or 13000, letting later groups be
 * skipped. The first failure returns a TransformError at ActualLine + 1; success returns null.
 */
using System;

using JalvaTec.eForms.DataServices.ConvertData.SpedEngine;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    class CTe12110Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            String LineNumberActual = "12110";
            String NameTag = "<enderReme>";
            String LineNumber;
            String NextConfigure;

            //Verify Father
            LineNumber = "12100";
            // A null parent fails here without dereferencing; otherwise the parent must be 12100.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(LineNumber))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", String.Format(InterpreterHelper.msgMissingFather, LineNumber));

            //Verify Previous
            LineNumber = "12100";
            // Previous must be 12100, since the single-entry string only contains that number or
            // its substrings.
            if (LineNumber.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLinePrevious + LineNumber);

            //Verify Next
            NextConfigure = "12200;12300;12400;13000";
            // All four accepted successors are listed in the message. For example, Next "12400" is
            // found at index 12. An empty Next is rejected by IsNullOrEmpty.
            if (NextConfigure.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLineNext + NextConfigure);

            // Null means every placement rule held.
            return null;
        }
    }
}
