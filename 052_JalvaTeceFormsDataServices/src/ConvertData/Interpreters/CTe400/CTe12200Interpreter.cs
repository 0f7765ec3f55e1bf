/*
 * Checks where an <exped> line (12200) may sit. It first rejects a second occurrence through
 * ctx.CountLine, then requires the previous line to be 12010 or 12110 and the next line to be
 * 12210. There is no parent check. The first failure returns a TransformError at ActualLine + 1;
 * otherwise Check returns null.
 */
using System;

using JalvaTec.eForms.DataServices.ConvertData.SpedEngine;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    class CTe12200Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            String LineNumberActual = "12200";
            String NameTag = "<exped>";
            String LineNumber;
            String NextConfigure;

            //Verify Repetition
            if (ctx.CountLine(LineNumberActual) > 1)
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", String.Format(InterpreterHelper.msgRepetLineCte, LineNumberActual));

            //Verify Previous
            LineNumber = "12010;12110";
            // The message names only 12010, while 12110 is also accepted.
            String LiCheckPrevious = "12010";
            // Previous "12110" is found at index 6 of "12010;12110".
            if (LineNumber.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLinePrevious + LiCheckPrevious);

            //Verify Next
            NextConfigure = "12210";
            String LiCheckNext = NextConfigure;
            // Next must be 12210; an empty value matches at index 0 and is then caught by
            // IsNullOrEmpty.
            if (NextConfigure.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLineNext + LiCheckNext);

            // Null means exped is unique and correctly placed.
            return null;
        }
    }
}
