/*
 * Checks where a <semHora> line (11327) may sit among its neighbours. Check tests three rules in
 * order: the parent node must be 11320, the previous line must be 11321, 11322 or 11323, and the
 * next line must be 11340, 11350 or 12000. The first rule broken returns a TransformError at
 * ActualLine + 1, and null means the line passed.
 */
using System;

using JalvaTec.eForms.DataServices.ConvertData.SpedEngine;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    class CTe11327Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            String LineNumberActual = "11327";
            String NameTag = "<semHora>";
            String LineNumber;
            String NextConfigure;

            //Verify Father
            LineNumber = "11320";
            // The parent test runs before anything reads Parent.LineNumber, so a node with no
            // parent is reported as missing its father. The text "11320" is converted to the
            // integer 11320 for the comparison.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(LineNumber))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", String.Format(InterpreterHelper.msgMissingFather, LineNumber));

            //Verify Previous
            LineNumber = "11321;11322;11323";
            // Membership is a substring search in the semicolon-joined list; for example, Previous
            // "11322" is found at index 6.
            if (LineNumber.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLinePrevious + LineNumber);

            //Verify Next
            NextConfigure = "11340;11350;12000";
            LineNumber = "12000";
            // An empty Next gives IndexOf 0, so only the IsNullOrEmpty test rejects it. The
            // message names only 12000, even though 11340 and 11350 are also accepted.
            if (NextConfigure.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLineNext + LineNumber);

            // Null tells the caller that every placement rule held.
            return null;
        }
    }
}
