/*
 * Checks where an <enderEmit> line (12010) may sit. Its parent must be 12000 and it must come
 * directly after 12000. It may then be followed by 12100, 12200, 12300, 12400 or 13000, so any of
 * the rem, exped, receb or dest groups may be skipped straight to 13000. The first failure returns
 * a TransformError at ActualLine + 1; success returns null.
 */
using System;

using JalvaTec.eForms.DataServices.ConvertData.SpedEngine;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    class CTe12010Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            String LineNumberActual = "12010";
            String NameTag = "<enderEmit>";
            String LineNumber;
            String NextConfigure;

            //Verify Father
            LineNumber = "12000";
            // A null parent fails before Parent.LineNumber is read; otherwise it must be 12000.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(LineNumber))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", String.Format(InterpreterHelper.msgMissingFather, LineNumber));

            //Verify Previous
            LineNumber = "12000";
            String LiCheckPrevious = LineNumber;
            // "12000".IndexOf(Previous) finds only 12000 itself or a substring of it.
            if (LineNumber.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLinePrevious + LiCheckPrevious);

            //Verify Next
            NextConfigure = "12100;12200;12300;12400;13000";
            // The message names only 13000, even though five successors are accepted.
            String LiCheckNext = "13000";
            // Previous "12300" is found at index 12 of NextConfigure. An empty Next matches at
            // index 0, so it is rejected by IsNullOrEmpty.
            if (NextConfigure.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLineNext + LiCheckNext);

            // Null means parent, previous and next are all valid.
            return null;
        }
    }
}
