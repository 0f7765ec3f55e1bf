/*
 * Checks where an <emit> line (12000) may sit. There is no parent check. The previous line must be
 * one of thirteen numbers from 11110 to 11350, and the next line must be exactly 12010. The first
 * failure returns a TransformError at ActualLine + 1; otherwise Check returns null.
 */
using System;

using JalvaTec.eForms.DataServices.ConvertData.SpedEngine;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    class CTe12000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            String LineNumberActual = "12000";
            String NameTag = "<emit>";
            String LineNumber;
            String NextConfigure;

            //Verify Previous
            LineNumber = "11110;11121;11210;11211;11220;11300;11310;11311;11327;11328;11329;11340;11350";
            // The message lists only 11110 and 11121, although all thirteen numbers in LineNumber
            // are accepted.
            String LiCheckPrevious = "11110;11121";
            // Membership is a substring search; Previous "11300" is found at index 30.
            if (LineNumber.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLinePrevious + LiCheckPrevious);

            //Verify Next
            NextConfigure = "12010";
            LineNumber = NextConfigure;
            // "12010".IndexOf returns 0 for an empty Next, so IsNullOrEmpty is what rejects it.
            // Any other value must equal 12010 or be contained in it.
            if (NextConfigure.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLineNext + LineNumber);

            // Null means both checks passed.
            return null;
        }
    }
}
