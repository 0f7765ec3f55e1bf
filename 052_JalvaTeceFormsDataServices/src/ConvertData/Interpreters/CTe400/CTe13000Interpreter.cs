using System;

using JalvaTec.eForms.DataServices.ConvertData.SpedEngine;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    class CTe13000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            String LineNumberActual = "13000";
            String NameTag = "<vPrest>";
            String LineNumber;
            String NextConfigure;

            //Verify Previous
            LineNumber = "12010;12110;12210;12310;12410";
            // The message names only 12010, although all five address lines are accepted.
            String LiCheckPrevious = "12010";
            // Previous "12410" is found at index 24 of the joined list.
            if (LineNumber.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLinePrevious + LiCheckPrevious);

            //Verify Next
            NextConfigure = "13110;14000";
            // The message names only 14000, although 13110 is accepted too.
            String LiCheckNext = "14000";
            // An empty Next matches at index 0 and is rejected by IsNullOrEmpty.
            if (NextConfigure.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLineNext + LiCheckNext);

            // Null means vPrest is correctly placed.
            return null;
        }
    }
}
