/*
 * Checks a 3521 record, tagged gIBSSN: it must follow 3520 directly and be followed by a code in
 * the next list. The first failure is returned as a TransformError, success returns null, and no
 * repeat count is made.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3521Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string LineActually = "3521";
            string XmlTag = "<gIBSSN>";
            // Verificar a linha anterior
            string _previous = "3520";
            if (_previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
            }
            // Verificar a linha posterior
            string _next = "3000;3495;3496;3499;3500;3522;3600;3700;3710;3750;3800;3990;4000";
            // 3522 is allowed next, giving the 3520, 3521, 3522 order; neither 3520 nor 3521 is in
            // the list, so neither can come next.
            if (_next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(_next));
            }
            return null;
        }
    }
}
