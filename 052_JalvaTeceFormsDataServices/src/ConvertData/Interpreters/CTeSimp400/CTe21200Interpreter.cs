/*
 * Checks a 21200 line with the same rules as 21100. The parent must be 21000, the line may occur
 * only once, and it must come directly after 21000. The line after it must be 21900, 21800, 21995
 * or 22000 and cannot be empty. Check returns the first failed test as a TransformError, or null
 * when all tests pass.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe21200Interpreter : AbstractInterpreter
    {

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string cdLine = "21200";
            string nmTag = "<ICMS20>";
            // Parent 21000 matches the children that CTe21000Interpreter sorts into its 21200
            // group.
            string StrValidFather = "21000";

            if (ctx.NodeCheck.Parent == null
                || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(StrValidFather))
            {
                return new TransformError(
                    ctx.ActualLine + 1
                    , cdLine
                    , nmTag
                    , ""
                    , string.Format(InterpreterHelper.msgMissingFather, StrValidFather));
            }

            // A count above 1 from ctx.CountLine rejects a second 21200 line.
            if (ctx.CountLine(cdLine) > 1)
            {
                return new TransformError(
                    ctx.ActualLine + 1
                    , cdLine
                    , nmTag
                    , ""
                    , string.Format(InterpreterHelper.msgRepetLineCte, cdLine));
            }

            string StrValidPrevious = "21000";
            string StrValidNext = StrValidPrevious;
            // The previous code must be 21000, so a 21200 directly after a 21100 fails here with
            // -1.
            if (StrValidPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(
                    ctx.ActualLine + 1
                    , cdLine
                    , nmTag
                    , ""
                    , InterpreterHelper.msgFailedLinePrevious + StrValidPrevious);
                
            }
                                    
            StrValidPrevious = ("21900;21800;21995;22000");
            // Convert.ToString(22000) gives "22000", which only fills the message. The test
            // accepts any of the four codes in StrValidPrevious.
            StrValidNext = Convert.ToString(22000);
            // The IsNullOrEmpty test rejects a 21200 as the last line, since an empty Next is
            // found at index 0.
            if (StrValidPrevious.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(
                    ctx.ActualLine + 1
                    , cdLine
                    , nmTag
                    , ""
                    , InterpreterHelper.msgFailedLineNext + StrValidNext);                
            }

            return null;

        }        
    }
}
