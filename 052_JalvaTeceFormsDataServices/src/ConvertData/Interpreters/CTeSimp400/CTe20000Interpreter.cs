/*
 * Checks a 20000 line directly under the root node. The line before it may close any of the blocks
 * from 16000 to 19000. The line after it must be exactly 21000 and cannot be empty. Check returns
 * the first failed test as a TransformError, or null when all tests pass. No CountLine test is
 * made here.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe20000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            //VARIÁVEIS
            string cdLine = "20000";
            string nmTag = "<infCteSub>";
            // "00000" converts to 0, the same root parent that 19000 and 21000 expect.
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

            //VALIDA ANTERIOR
            string StrValidPrevious = "19020;19010;19000;18126;18123;18120;18110;18100;18050;18000;17310;17200;16210;16000";
            // This value only supplies the code in the previous-line message; the accepted list is
            // the fourteen codes above.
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
            
            StrValidNext = "21000";
            // "21000".IndexOf("21000") is 0 and passes. An empty Next also returns 0, which is why
            // the IsNullOrEmpty test is added.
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
