/*
 * Checks where an <enderReceb> line (12310) may sit. Its parent must be 12300 and it must come
 * directly after 12300. Only 12400 or 13000 may follow, so dest may be skipped. The first failure
 * returns a TransformError at ActualLine + 1; success returns null.
 */
using System;

using JalvaTec.eForms.DataServices.ConvertData.SpedEngine;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    class CTe12310Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            String LineNumberActual = "12310";
            String NameTag = "<enderReceb>";
            String LineNumber;
            String NextConfigure;

            //Verify Father
            LineNumber = "12300";
            // The null test short-circuits, so a parentless node fails here; otherwise the parent
            // must be 12300.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(LineNumber))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", String.Format(InterpreterHelper.msgMissingFather, LineNumber));

            //Verify Previous
            LineNumber = "12300";
            String LiCheckPrevious = LineNumber;
            // Previous must be 12300 or a substring of that text.
            if (LineNumber.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLinePrevious + LiCheckPrevious);

            //Verify Next
            NextConfigure = "12400;13000";
            // The message names only 13000, although 12400 is also accepted.
            String LiCheckNext = "13000";
            // Next "12400" is found at index 0 of "12400;13000"; an empty Next is rejected by
            // IsNullOrEmpty.
            if (NextConfigure.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLineNext + LiCheckNext);

            // Null means the line passed all checks.
            return null;
        }
    }
}
