/*
 * Checks an 18120 line under an 18100 parent. The line before it must be 18100 or 18110. The line
 * after it must be an 18123 or 18126 child and cannot be empty. Check returns the first failed
 * test as a TransformError, or null when all tests pass.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe18120Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string cdLine = "18120";
            string nmTag = "<infDoc>";
            // 18120 is a child of 18100, and 18123 and 18126 in turn name 18120 as their parent.
            string StrValidFather = "18100";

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
            
            string StrValidPrevious = "18100;18110";
            string StrValidNext = "18100";
            // Because 18120 is not in this list, a second 18120 directly after another one fails.
            if (StrValidPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(
                    ctx.ActualLine + 1
                    , cdLine
                    , nmTag
                    , ""
                    , InterpreterHelper.msgFailedLinePrevious + StrValidNext);
            }
            // The IsNullOrEmpty test is needed because "".IndexOf returns 0. Without it, an 18120
            // as the last line would pass. This message appends the same list that is tested.
            StrValidPrevious = "18123;18126";
            if (
                StrValidPrevious.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next)
                )
            {
                return new TransformError(
                    ctx.ActualLine + 1
                    , cdLine
                    , nmTag
                    , ""
                    , InterpreterHelper.msgFailedLineNext + StrValidPrevious);                
            }

            return null;

        }
    }
}
