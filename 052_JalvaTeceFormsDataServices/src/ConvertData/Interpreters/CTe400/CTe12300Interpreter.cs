/*
 * Checks where a <receb> line (12300) may sit. It rejects a repeated occurrence through
 * ctx.CountLine, then requires the previous line to be 12010, 12110 or 12210 and the next line to
 * be 12310. There is no parent check. The first failure returns a TransformError at ActualLine +
 * 1; otherwise Check returns null.
 */
using System;

using JalvaTec.eForms.DataServices.ConvertData.SpedEngine;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    class CTe12300Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            String LineNumberActual = "12300";
            String NameTag = "<receb>";
            String LineNumber;
            String NextConfigure;

            //Verify Repetition
            if (ctx.CountLine(LineNumberActual) > 1)
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", String.Format(InterpreterHelper.msgRepetLineCte, LineNumberActual));

            //Verify Previous
            LineNumber = "12010;12110;12210";
            // All three accepted predecessors appear in the message. Previous "12210" is found at
            // index 12.
            if (LineNumber.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLinePrevious + LineNumber);

            //Verify Next
            NextConfigure = "12310";
            String LiCheckNext = NextConfigure;
            // Next must be 12310; an empty value passes IndexOf with index 0 and is stopped by
            // IsNullOrEmpty.
            if (NextConfigure.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLineNext + LiCheckNext);

            // Null means receb is unique and correctly placed.
            return null;
        }

    }
}
