/*
 * Checks an 18000 line, which must have a 15900 parent and come directly after 15900. The line
 * after it may start its 18050 or 18100 children, or move on to 19000, 20000 or 21000. Check
 * returns the first failed test as a TransformError, or null when all tests pass.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe18000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            //VARIÁVEIS
            string cdLine = "18000";
            string nmTag = "<aquav>";
            // Convert.ToInt32("15900") gives 15900, the LineNumber the parent node must carry.
            string validFather = "15900";

            //VALIDA PAI
            if (ctx.NodeCheck.Parent == null
                || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(validFather))
            {
                return new TransformError(
                    ctx.ActualLine + 1
                    , cdLine
                    , nmTag
                    , ""
                    , string.Format(InterpreterHelper.msgMissingFather, validFather));
            }

            //VALIDA ANTERIOR
            string strValidPrevious = "15900";
            // Here the full accepted list is appended to the message, so the text names the same
            // code that is tested.
            if (strValidPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(
                    ctx.ActualLine + 1
                    , cdLine
                    , nmTag
                    , ""
                    , InterpreterHelper.msgFailedLinePrevious + strValidPrevious);                
            }

            //VALIDA POSTERIOR
            if (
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
