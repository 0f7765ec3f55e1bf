/*
 * Checks where a <rem> line (12100) may sit. Its parent must be 11000, which is not 12000, so rem
 * is checked as a sibling of emit rather than a child. The previous line must be 12010 and the
 * next line must be 12110. The first failure returns a TransformError at ActualLine + 1; otherwise
 * Check returns null.
 */
using System;

using JalvaTec.eForms.DataServices.ConvertData.SpedEngine;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    class CTe12100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            String LineNumberActual = "12100";
            String NameTag = "<rem>";
            String LineNumber;
            String NextConfigure;

            //Verify Father
            LineNumber = "11000";
            // Parent is tested for null first; then its LineNumber must equal 11000.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(LineNumber))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", String.Format(InterpreterHelper.msgMissingFather, LineNumber));

            //Verify Previous
            LineNumber = "12010";
            // Only 12010 or a substring of it passes, so rem must come right after enderEmit.
            if (LineNumber.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLinePrevious + LineNumber);

            //Verify Next
            NextConfigure = "12110";
            // The next line must be 12110, and that number is also the text of the error message.
            // An empty Next is caught by IsNullOrEmpty.
            if (NextConfigure.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLineNext + NextConfigure);

            // Null means the rem line is correctly placed.
            return null;
        }
    }
}
