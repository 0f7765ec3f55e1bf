/*
 * Checks where a <comHora> line (11328) may sit. It must have parent 11320, follow 11321, 11322 or
 * 11323, and be followed by 11340, 11350 or 12000. Check returns a TransformError at ActualLine +
 * 1 for the first rule broken and null when all hold.
 */
using System;

using JalvaTec.eForms.DataServices.ConvertData.SpedEngine;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    class CTe11328Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            String LineNumberActual = "11328";
            String NameTag = "<comHora>";
            String LineNumber;
            String NextConfigure;

            //Verify Father
            LineNumber = "11320";
            // The null test short-circuits, so a parentless node fails here rather than on reading
            // Parent.LineNumber. The text "11320" becomes the integer 11320 for the compare.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(LineNumber))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", String.Format(InterpreterHelper.msgMissingFather, LineNumber));

            //Verify Previous
            LineNumber = "11321;11322;11323";
            // The test checks whether Previous appears anywhere in the semicolon-joined string;
            // "11323" is found at index 12.
            if (LineNumber.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLinePrevious + LineNumber);

            //Verify Next
            NextConfigure = "11340;11350;12000";
            LineNumber = "12000";
            // An empty Next passes the IndexOf test with index 0, so the IsNullOrEmpty test is
            // what rejects it. The message cites only 12000 from the accepted list.
            if (NextConfigure.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLineNext + LineNumber);

            // Null means the line passed all three placement checks.
            return null;
        }
    }
}
