/*
 * Checks where a <comp> line (13110) may sit. Its parent must be 13000. The previous line may be
 * 13000 or 13110, and the next line may be 13110 or 14000, so any run of consecutive comp lines is
 * accepted before 14000. The first failure returns a TransformError at ActualLine + 1; success
 * returns null.
 */
using System;

using JalvaTec.eForms.DataServices.ConvertData.SpedEngine;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    class CTe13110Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            String LineNumberActual = "13110";
            String NameTag = "<comp>";
            String LineNumber;
            String NextConfigure;

            //Verify Father
            LineNumber = "13000";
            // The null test short-circuits; otherwise the parent must be 13000.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(LineNumber))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", String.Format(InterpreterHelper.msgMissingFather, LineNumber));

            //Verify Previous
            LineNumber = "13000;13110";
            // The message names only 13000, although a preceding 13110 is also accepted.
            String LiCheckPrevious = "13000";
            // Previous "13110" is found at index 6 of "13000;13110".
            if (LineNumber.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLinePrevious + LiCheckPrevious);

            //Verify Next
            NextConfigure = "13110;14000";
            // The message names only 14000, though 13110 is also allowed next.
            String LiCheckNext = "14000";
            // An empty Next is caught by IsNullOrEmpty after matching at index 0.
            if (NextConfigure.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLineNext + LiCheckNext);

            // Null means the comp line is correctly placed.
            return null;
        }
    }
}
