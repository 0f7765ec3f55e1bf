/*
 * Checks where an <ObsCont> line (11340) may sit. Its parent must be 11300, the previous line must
 * be one of seven numbers, including 11340 itself, and the next line must be 11340, 11350 or
 * 12000. Because 11340 is allowed on both sides, several ObsCont lines can follow one another. The
 * first failure returns a TransformError at ActualLine + 1; otherwise Check returns null.
 */
using System;

using JalvaTec.eForms.DataServices.ConvertData.SpedEngine;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    class CTe11340Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            String LineNumberActual = "11340";
            String NameTag = "<ObsCont>";
            String LineNumber;
            String NextConfigure;

            //Verify Father
            LineNumber = "11300";
            // Parent must exist and carry 11300; a null parent fails here without being
            // dereferenced.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(LineNumber))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", String.Format(InterpreterHelper.msgMissingFather, LineNumber));

            //Verify Previous
            LineNumber = "11300;11310;11311;11327;11328;11329;11340";
            // The message names only 11300, although seven predecessors are accepted. Those
            // predecessors are 11300, 11310, 11311, 11327, 11328, 11329 and a preceding 11340.
            String LiCheckPrevious = "11300";
            // Membership is by substring in the joined list; Previous "11328" is found at index
            // 24.
            if (LineNumber.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLinePrevious + LiCheckPrevious);

            //Verify Next
            NextConfigure = "11340;11350;12000";
            LineNumber = "12000";
            // An empty Next gives index 0 and is caught only by IsNullOrEmpty.
            if (NextConfigure.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLineNext + LineNumber);

            // Null means all placement rules held.
            return null;
        }
    }
}
