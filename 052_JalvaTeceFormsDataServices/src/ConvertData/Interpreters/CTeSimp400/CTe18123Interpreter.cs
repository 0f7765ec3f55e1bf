/*
 * Checks an 18123 line under an 18120 parent. The line before it may be 18120 or another 18123, so
 * 18123 lines can repeat. The line after it may be another 18123, a new 18100, or one of the
 * blocks 19000, 20000 or 21000. Check returns the first failed test as a TransformError, or null
 * when all tests pass.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe18123Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string cdLine = "18123";
            string nmTag = "<infNF>";
            // The parent code makes each 18123 a child of the 18120 node it follows.
            string StrValidFather = "18120";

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

            string StrValidPrevious = "18120;18123";
            string StrValidNext = "18120";
            // An 18123 right after an 18126 gives -1 here, because "18126" is not in the list.
            if (StrValidPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(
                    ctx.ActualLine + 1
                    , cdLine
                    , nmTag
                    , ""
                    , InterpreterHelper.msgFailedLinePrevious + StrValidNext);
            }

            // 18126 is not in this set, so an 18126 directly after an 18123 fails this check.
            if (
            (
                @"18100;18123;19000;20000;21000"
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
