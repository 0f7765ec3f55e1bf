/*
 * Checks where an <enderExped> line (12210) may sit. Its parent must be 12200 and it must come
 * directly after 12200. It may be followed by 12300, 12400 or 13000, so receb and dest may be
 * skipped. The first failure returns a TransformError at ActualLine + 1; success returns null.
 */
using System;

using JalvaTec.eForms.DataServices.ConvertData.SpedEngine;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    class CTe12210Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            String LineNumberActual = "12210";
            String NameTag = "<enderExped>";
            String LineNumber;
            String NextConfigure;

            //Verify Father
            LineNumber = "12200";
            // A null parent is reported as missing its father; otherwise the parent must be 12200.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(LineNumber))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", String.Format(InterpreterHelper.msgMissingFather, LineNumber));

            //Verify Previous
            LineNumber = "12200";
            String LiCheckPrevious = LineNumber;
            // Only 12200 or a substring of it is accepted as Previous.
            if (LineNumber.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLinePrevious + LiCheckPrevious);

            //Verify Next
            NextConfigure = "12300;12400;13000";
            // The message names only 13000, although 12300 and 12400 are accepted too.
            String LiCheckNext = "13000";
            // Next "12400" is found at index 6; an empty Next is rejected by IsNullOrEmpty.
            if (NextConfigure.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLineNext + LiCheckNext);

            // Null means parent, previous and next are all valid.
            return null;
        }
    }
}
