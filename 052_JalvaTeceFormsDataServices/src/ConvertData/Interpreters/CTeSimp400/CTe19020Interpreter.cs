/*
 * Checks a 19020 line under a 19000 parent. The line before it may be 19000, 19010 or another
 * 19020, so 19020 lines can repeat. The line after it must be another 19020, 20000 or 21000 and
 * cannot be empty. Check returns the first failed test as a TransformError, or null when all tests
 * pass.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe19020Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            //VARIÁVEIS
            string cdLine = "19020";
            string nmTag = "<dup>";
            // 19020 shares parent 19000 with 19010, so both lines are children of the billing
            // node.
            string StrValidFather = "19000";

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
            string StrValidPrevious = "19010;19020;19000";
            // The message appends the whole accepted list "19010;19020;19000", matching what is
            // tested.
            string StrValidNext = StrValidPrevious;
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
            StrValidPrevious = "19020;20000;21000";
            StrValidNext = "21000";
            // With "19020" accepted next, a chain 19020, 19020, 21000 passes. The IsNullOrEmpty
            // test rejects a 19020 as the last line, since "".IndexOf returns 0.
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
