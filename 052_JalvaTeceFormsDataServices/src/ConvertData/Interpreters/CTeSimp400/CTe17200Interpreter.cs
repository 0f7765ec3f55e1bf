/*
 * Checks a 17200 line under parent 17000. The line before it must be 17100 or 17110, which places
 * it after the <natCarga> group. The line after it may be 17300 or any of the later blocks 19000,
 * 20000 or 21000. Check returns the first failed test as a TransformError, or null when all tests
 * pass.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe17200Interpreter : AbstractInterpreter
    {

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            //VARIÁVEIS
            string cdLine = "17200";
            string nmTag = "<tarifa>";
            // 17200 shares parent 17000 with 17100, so the two are siblings and 17110 stays nested
            // under 17100.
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
            string StrValidPrevious = "17100;17110";
            string StrValidNext = "17100";
            // A 17200 directly after 17000 gives -1 here and produces the error. Only
            // StrValidNext's "17100" is appended to the message text.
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
            // Because the accepted next codes include the later blocks, the optional 17300 group
            // can be skipped. The optional-next message gets no code list appended.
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
