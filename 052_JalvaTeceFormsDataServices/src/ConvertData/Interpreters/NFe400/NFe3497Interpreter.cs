/*
 * Checks the placement of a 3497 record, tagged gIBSCredPres: it may occur at most once, must come
 * directly after a 3496 and must be followed by a code in the next list. It returns a
 * TransformError for the first rule broken, or null.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3497Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string LineActually = "3497";
            string XmlTag = "<gIBSCredPres>";
            // Verificar se a linha atual não é repetida
            if (ctx.CountLine(LineActually) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", string.Format(InterpreterHelper.msgRepetLineNfe, LineActually));
            }
            // Verificar a linha anterior
            string _previous = "3496";
            // With ctx.Previous "3496", IndexOf returns 0 and the check passes; "3495" returns -1
            // and yields the previous-line error.
            if (_previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
            }
            // Verificar a linha posterior
            string _next = "3000;3498;3500;3600;3700;3710;3750;3800;3990;4000";
            // 3498 is allowed here but 3497 itself is absent, which gives the 3496, 3497, 3498
            // order the neighbouring checks also require.
            if (_next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(_next));
            }
            return null;
        }
    }
}
