/*
 * Checks where an <ObsFisco> line (11350) may sit. The parent must be 11300, and the previous line
 * may be any of eight numbers, including 11340 and 11350 itself. The next line may only be 11350
 * or 12000, so an ObsCont line cannot come after an ObsFisco line. The first failure returns a
 * TransformError at ActualLine + 1; success returns null.
 */
using System;

using JalvaTec.eForms.DataServices.ConvertData.SpedEngine;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    class CTe11350Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            String LineNumberActual = "11350";
            String NameTag = "<ObsFisco>";
            String LineNumber;
            String NextConfigure;

            //Verify Father
            LineNumber = "11300";
            // A null parent is caught before its LineNumber is read; otherwise the parent must be
            // 11300.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(LineNumber))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", String.Format(InterpreterHelper.msgMissingFather, LineNumber));

            //Verify Previous
            LineNumber = "11300;11310;11311;11327;11328;11329;11340;11350";
            // The message cites only 11300, while eight predecessors are accepted. Those are
            // 11300, 11310, 11311, 11327, 11328, 11329, 11340 and 11350.
            String LiCheckPrevious = "11300";
            // Previous "11340" is found at index 36 of the joined list, so it passes.
            if (LineNumber.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLinePrevious + LiCheckPrevious);

            //Verify Next
            NextConfigure = "11350;12000";
            LineNumber = "12000";
            // 11340 is absent from NextConfigure, which is what stops an ObsCont from following.
            // An empty Next is caught by IsNullOrEmpty.
            if (NextConfigure.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLineNext + LineNumber);

            // Null means the line is correctly placed.
            return null;
        }
    }
}
