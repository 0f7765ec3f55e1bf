/*
 * Checks an 18110 line, which must sit under an 18100 parent. The line before it must be 18100 or
 * another 18110. The line after it may be another 18110, an 18120, a new 18100, or one of the
 * blocks 19000, 20000 or 21000. Check returns the first failed test as a TransformError, or null
 * when all tests pass.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe18110Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string cdLine = "18110";
            string nmTag = "<lacre>";
            // Parent 18100 nests each 18110 in the container node it follows.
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
            // A "18110" previous code is found at index 6 of "18100;18110", so repeated 18110
            // lines pass.
            if (StrValidPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(
                    ctx.ActualLine + 1
                    , cdLine
                    , nmTag
                    , ""
                    , InterpreterHelper.msgFailedLinePrevious + StrValidNext);
            }
            // This next set is identical to 18100's. Repeated 18110 lines and a following 18120
            // are both accepted.
            if (
            (
                @"18100;18110;18120;19000;20000;21000"
            ).IndexOf(ctx.Next) < 0)
            {
                return new TransformError(
                    ctx.ActualLine + 1
                    , cdLine
                    , nmTag
                    , ""
                    , InterpreterHelper.msgFailedLineOptionalNext);                
            }

            return null;

        }        
    }
}
