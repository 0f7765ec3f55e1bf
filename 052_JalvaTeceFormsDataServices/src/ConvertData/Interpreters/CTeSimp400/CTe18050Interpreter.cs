/*
 * Checks an 18050 line under an 18000 parent. The line before it may be 18000 or another 18050, so
 * 18050 lines can repeat. The line after it may be another 18050, an 18100, or one of the blocks
 * 19000, 20000 or 21000. Check returns the first failed test as a TransformError, or null when all
 * tests pass.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe18050Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            //VARIÁVEIS
            string cdLine = "18050";
            string nmTag = "<balsa>";
            // Parent 18000 makes 18050 a child of the <aquav> node.
            string StrValidFather = "18000";

            //VALIDA PAI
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

            //VALIDA ANTERIOR
            string StrValidPrevious = "18000;18050";
            string StrValidNext = "18000";
            // An 18050 directly after 18100 gives -1 here, so every 18050 line must come before
            // any 18100 line.
            if (StrValidPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(
                    ctx.ActualLine + 1
                    ,cdLine
                    ,nmTag
                    ,""
                    ,InterpreterHelper.msgFailedLinePrevious + StrValidNext);
            }
            
            //VALIDA POSTERIOR        	
            if(
            (
                @"18050;18100;19000;20000;21000"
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
