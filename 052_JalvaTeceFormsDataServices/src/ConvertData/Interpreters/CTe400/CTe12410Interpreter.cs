/*
 * Checks where an <enderDest> line (12410) may sit. Its parent must be 12400, it must directly
 * follow 12400, and it must be followed by 13000. The first failure returns a TransformError at
 * ActualLine + 1; success returns null.
 */
using System;

using JalvaTec.eForms.DataServices.ConvertData.SpedEngine;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    class CTe12410Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            String LineNumberActual = "12410";
            String NameTag = "<enderDest>";
            String LineNumber;
            String NextConfigure;

            //Verify Father
            LineNumber = "12400";
            // A null parent fails before its LineNumber is read; otherwise the parent must be
            // 12400.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(LineNumber))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", String.Format(InterpreterHelper.msgMissingFather, LineNumber));

            //Verify Previous
            LineNumber = "12400";
            String LiCheckPrevious = LineNumber;
            // "12400".IndexOf(Previous) accepts only 12400 or a substring of it.
            if (LineNumber.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLinePrevious + LiCheckPrevious);

            //Verify Next
            NextConfigure = "13000";
            // Only 13000 may come next, so nothing else can sit between enderDest and vPrest.
            String LiCheckNext = NextConfigure;
            // An empty Next gives index 0 and is rejected by IsNullOrEmpty.
            if (NextConfigure.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLineNext + LiCheckNext);

            // Null means all three placement checks held.
            return null;
        }
    }
}
