/*
 * Checks where a <noInter> line (11329) may sit. Its parent must be 11320, the line before it must
 * be 11321, 11322 or 11323, and the line after must be 11340, 11350 or 12000. The first failure
 * becomes a TransformError at ActualLine + 1; success returns null.
 */
using System;

using JalvaTec.eForms.DataServices.ConvertData.SpedEngine;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    class CTe11329Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            String LineNumberActual = "11329";
            String NameTag = "<noInter>";
            String LineNumber;
            String NextConfigure;

            //Verify Father
            LineNumber = "11320";
            // Parent is tested for null first, so a parentless node gets the missing-father
            // message. The parent's number is then compared with 11320 converted from text.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(LineNumber))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", String.Format(InterpreterHelper.msgMissingFather, LineNumber));

            //Verify Previous
            LineNumber = "11321;11322;11323";
            // A substring search in "11321;11322;11323" decides membership; Previous "11321" is
            // found at index 0.
            if (LineNumber.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLinePrevious + LineNumber);

            //Verify Next
            NextConfigure = "11340;11350;12000";
            LineNumber = "12000";
            // An empty Next would match at index 0, so the IsNullOrEmpty test is what rejects it.
            // The message names 12000 alone.
            if (NextConfigure.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLineNext + LineNumber);

            // Reaching this point means parent, previous and next were all accepted.
            return null;
        }
    }
}
