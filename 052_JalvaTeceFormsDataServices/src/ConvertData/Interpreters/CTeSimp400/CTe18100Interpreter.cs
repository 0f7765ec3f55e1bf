/*
 * Checks an 18100 line under an 18000 parent. The line before it may be 18000, 18050, or the tail
 * of an earlier 18100 group (18100, 18110, 18123 or 18126). The line after it may be 18110, 18120,
 * another 18100, or one of the blocks 19000, 20000 or 21000. Check returns the first failed test
 * as a TransformError, or null when all tests pass.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe18100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string cdLine = "18100";
            string nmTag = "<detCont>";
            string StrValidFather = "18000";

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

            // 18123 and 18126 are listed because an earlier 18100's document lines may be the last
            // lines before the next 18100 starts. 18120 is absent, so an 18100 directly after
            // 18120 fails.
            string StrValidPrevious = "18000;18050;18100;18110;18123;18126";
            string StrValidNext = "18000";
            if (StrValidPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(
                    ctx.ActualLine + 1
                    , cdLine
                    , nmTag
                    , ""
                    , InterpreterHelper.msgFailedLinePrevious + StrValidNext);
            }
            
            // Because 19000, 20000 and 21000 are accepted, an 18100 group may end with no child
            // lines.
            if(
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
