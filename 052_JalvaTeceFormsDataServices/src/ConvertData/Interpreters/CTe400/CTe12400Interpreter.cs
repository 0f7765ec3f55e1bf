/*
 * Checks where a <dest> line (12400) may sit. Its parent must be 11000, the same as rem. The
 * previous line must be 12010, 12110, 12210 or 12310, and the next line must be 12410. The first
 * failure returns a TransformError at ActualLine + 1; otherwise Check returns null.
 */
using System;

using JalvaTec.eForms.DataServices.ConvertData.SpedEngine;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    class CTe12400Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            String LineNumberActual = "12400";
            String NameTag = "<dest>";
            String LineNumber;
            String NextConfigure;

            //Verify Father
            LineNumber = "11000";
            // Parent is null-tested first; then its LineNumber must equal 11000.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(LineNumber))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", String.Format(InterpreterHelper.msgMissingFather, LineNumber));

            //Verify Previous
            LineNumber = "12010;12110;12210;12310";
            // The message names only 12010, although four predecessors are accepted.
            String LiCheckPrevious = "12010";
            // Previous "12310" is found at index 18 of the joined list.
            if (LineNumber.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLinePrevious + LiCheckPrevious);

            //Verify Next
            NextConfigure = "12410";
            String LiCheckNext = NextConfigure;
            // Next must be 12410; an empty Next matches at index 0 and is caught by IsNullOrEmpty.
            if (NextConfigure.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLineNext + LiCheckNext);

            // Null means dest is correctly placed.
            return null;
        }
    }
}
