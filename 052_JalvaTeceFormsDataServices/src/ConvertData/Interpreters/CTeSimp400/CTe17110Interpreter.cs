/*
 * Checks a 17110 line, which repeats beneath 17100. Its parent node must be 17100. The line before
 * it may be 17100 or another 17110, so a run of 17110 lines is accepted. The line after it must be
 * 17110 or 17200. Check returns the first failing test as a TransformError, or null when all tests
 * pass.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe17110Interpreter : AbstractInterpreter
    {

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            //VARIÁVEIS
            string cdLine = "17110";
            string nmTag = "<natCarga>";
            // The parent is 17100, not 17000, so every 17110 must be nested under a <natCarga>
            // 17100 node in the tree.
            string StrValidFather = "17100";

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
            string StrValidPrevious = "17100;17110";
            // This value only supplies the code appended to the previous-line message. The
            // accepted set is the two codes in StrValidPrevious.
            string StrValidNext = "17100";
            if (StrValidPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(
                    ctx.ActualLine + 1
                    , cdLine
                    , nmTag
                    , ""
                    , InterpreterHelper.msgFailedLinePrevious + StrValidNext);
            }

            //VALIDA POSTERIOR        	
            StrValidPrevious = "17110;17200";
            StrValidNext = "17200";
            // An empty Next string is found at index 0 by IndexOf, so it passes this check. A
            // 17110 followed by 17110 passes, and a 17110 followed by 17300 gives -1 and produces
            // the error.
            if (StrValidPrevious.IndexOf(ctx.Next) < 0)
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
