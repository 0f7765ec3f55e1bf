/*
 * Checks where a 17100 line sits in the CTe text layout: its parent node must be 17000, the line
 * before it must be 17000, and the line after it must be 17110 or 17200. Check runs the three
 * tests in order and returns the first failure as a TransformError, so later tests are skipped. It
 * returns null only when all three pass.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe17100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            //VARIÁVEIS
            string cdLine = "17100";
            string nmTag = "<natCarga>";
            // Convert.ToInt32("17000") gives 17000, which is compared with the parent's integer
            // LineNumber. Because || short-circuits, a null parent fails before LineNumber is
            // read.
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
            string StrValidPrevious = "17000";
            // IndexOf is a substring search over the semicolon list. A previous code of "17000" is
            // found at index 0 and passes; "16000" gives -1 and produces the error.
            if (StrValidPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(
                    ctx.ActualLine + 1
                    , cdLine
                    , nmTag
                    , ""
                    , InterpreterHelper.msgFailedLinePrevious + StrValidPrevious);
            }

            //VALIDA POSTERIOR
            StrValidPrevious = "17110;17200";
            string StrValidNext = "17200";
            // The accepted next codes come from the reassigned StrValidPrevious ("17110;17200").
            // StrValidNext only supplies the text appended to the message.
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
