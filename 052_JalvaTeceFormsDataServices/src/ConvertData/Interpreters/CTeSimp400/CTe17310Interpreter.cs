/*
 * Checks a 17310 line, which must sit under a 17300 parent and come directly after 17300. The line
 * after it may be another 17300, which starts the next group, or one of the later blocks 19000,
 * 20000 or 21000. Check returns the first failed test as a TransformError, or null when all tests
 * pass.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe17310Interpreter : AbstractInterpreter
    {

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            //VARIÁVEIS
            string cdLine = "17310";
            string nmTag = "<infTotAP>";
            // Parent 17300 nests this line inside the <peri> node it follows.
            string StrValidFather = "17300";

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
            string StrValidPrevious = "17300";
            string StrValidNext = "17300";
            // Only 17300 is accepted, so two 17310 lines in a row fail here. The second one's
            // previous code is "17310", and IndexOf returns -1 for it.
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
            StrValidNext = "17300;19000;20000;21000";
            // This next set is the same as 17200's. A 17310 can close the 17000 section before
            // 19000, 20000 or 21000.
            if (StrValidNext.IndexOf(ctx.Next) < 0)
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
