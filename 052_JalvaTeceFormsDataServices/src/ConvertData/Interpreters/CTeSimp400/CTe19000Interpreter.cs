/*
 * Checks a 19000 line directly under the root node. Check tests, in order, the parent, a single
 * occurrence, the previous line and the next line, returning at the first failure. The line before
 * it may close any of the 16000 to 18000 blocks. The line after it must be 19010, 19020, 20000 or
 * 21000 and cannot be empty. Check returns null when all tests pass.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe19000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            //VARIÁVEIS
            string cdLine = "19000";
            string nmTag = "<cobr>";
            // Convert.ToInt32("00000") gives 0, so the parent node must have LineNumber 0.
            string StrValidFather = "00000";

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

            //VALIDA REPETIÇÔES
            if (ctx.CountLine(cdLine) > 1)
            {
                return new TransformError(
                    ctx.ActualLine + 1
                    , cdLine
                    , nmTag
                    , ""
                    , string.Format(InterpreterHelper.msgRepetLineCte, cdLine));
            }

            //VALIDA ANTERIOR
            string StrValidPrevious = "18126;18123;18120;18110;18100;18050;18000;17310;17200;16210;16000";
            // This value only supplies the code appended to the previous-line message; the
            // accepted list is the eleven codes above.
            string StrValidNext = "16000";
            if (StrValidPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(
                    ctx.ActualLine + 1
                    , cdLine
                    , nmTag
                    , ""
                    , InterpreterHelper.msgFailedLinePrevious + StrValidNext);                
            }
                        
            StrValidNext = "19010;19020;20000;21000";
            // The IsNullOrEmpty test rejects a 19000 as the last line, which "".IndexOf returning
            // 0 would otherwise let through.
            if (StrValidNext.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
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
