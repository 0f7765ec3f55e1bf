/*
 * Validates a 3498 record, tagged gCBSCredPres: it may occur once at most, must be preceded by
 * 3497 or directly by 3496, and must be followed by a code from the next list. The first failing
 * rule returns its TransformError, and a passing line returns null.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3498Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string LineActually = "3498";
            string XmlTag = "<gCBSCredPres>";
            // Verificar se a linha atual não é repetida
            if (ctx.CountLine(LineActually) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", string.Format(InterpreterHelper.msgRepetLineNfe, LineActually));
            }
            // Verificar a linha anterior
            string _previous = "3497;3496";
            // Accepting 3496 lets 3498 follow 3496 without a 3497 between them; Previous "3496" is
            // found at index 5 of this list.
            if (_previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
            }
            // Verificar a linha posterior
            string _next = "3000;3500;3600;3700;3710;3750;3800;3990;4000";
            // 3496, 3497 and 3498 are all absent, so after 3498 the sequence must move on to a
            // code such as 3500 or 3000.
            if (_next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(_next));
            }
            return null;
        }
    }
}
