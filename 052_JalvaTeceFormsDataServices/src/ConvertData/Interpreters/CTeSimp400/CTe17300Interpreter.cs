/*
 * Checks a 17300 line under parent 17000. The line before it may be 17200, another 17300 or a
 * 17310, so 17300 groups can follow one another. The line after it must be 17300 or 17310 and must
 * not be empty. Check returns the first failed test as a TransformError, or null when all tests
 * pass.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe17300Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            //VARIÁVEIS
            string cdLine = "17300";
            string nmTag = "<peri>";
            string StrValidFather = "17000";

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
            string StrValidPrevious = "17200;17300;17310";
            // This value only supplies the code in the previous-line message; the accepted set is
            // the three codes above.
            string StrValidNext = "17200";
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
            StrValidPrevious = "17300;17310";
            StrValidNext = "17310";
            // The IsNullOrEmpty test is needed because "".IndexOf returns 0: an empty Next would
            // otherwise be found and pass. With it, a 17300 that is the last line is rejected.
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
