/*
 * Checks a 19010 line, which must sit under a 19000 parent. It is allowed once, and it must come
 * directly after 19000. The line after it may be 19020, 20000 or 21000 and cannot be empty. Check
 * returns the first failed test as a TransformError, or null when all tests pass.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe19010Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            //VARIÁVEIS
            string cdLine = "19010";
            string nmTag = "<fat>";
            // Parent 19000 nests 19010 in the billing node, alongside the 19020 siblings.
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
            string StrValidPrevious = "19000";
            // The assignment shares the string "19000", so the message names exactly the accepted
            // code.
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
                        
            StrValidPrevious = "19020;20000;21000";
            // The accepted set is the reassigned StrValidPrevious ("19020;20000;21000").
            // StrValidNext supplies only "21000" to the message text.
            StrValidNext = "21000";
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
