/*
 * Checks where an <ICMS00> line (14100) may sit. Its parent must be 14000 and it must come
 * directly after 14000. The next line must be one of 25 numbers running from 14300 up to 15000 and
 * 23000. The first failure returns a TransformError at ActualLine + 1; otherwise Check returns
 * null.
 */
using System;

using JalvaTec.eForms.DataServices.ConvertData.SpedEngine;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    class CTe14100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            String LineNumberActual = "14100";
            String NameTag = "<ICMS00>";
            String LineNumber;
            String NextConfigure;

            //Verify Father
            LineNumber = "14000";
            // A null parent is reported as missing its father before Parent.LineNumber is read;
            // otherwise the parent must be 14000.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(LineNumber))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", String.Format(InterpreterHelper.msgMissingFather, LineNumber));

            //Verify Previous
            LineNumber = "14000";
            String LiCheckPrevious = "14000";
            // "14000".IndexOf(Previous) accepts only 14000 or a substring of it.
            if (LineNumber.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLinePrevious + LiCheckPrevious);

            //Verify Next
            NextConfigure = "14300;14305;14400;14450;14460;14462;14464;14466;14468;14470;14472;14474;14476;14478" +
                ";14480;14482;14484;14486;14488;14490;14505;14510;14900;15000;23000";
            // The message names only 15000 and 23000, while all 25 listed numbers are accepted.
            // The second string starts with ";", so joining the two parts keeps 14478 and 14480
            // separated.
            String LiCheckNext = "15000;23000";
            // Next "14900" is found in the joined list and passes. An empty Next matches at index
            // 0 and is rejected by IsNullOrEmpty.
            if (NextConfigure.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLineNext + LiCheckNext);

            // Null means ICMS00 is correctly placed.
            return null;
        }
    }
}
