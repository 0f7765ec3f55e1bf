/*
 * Checks a 3556 record, tagged gMonoPadrao like 3551 and 3561: the previous code must be 3555, and
 * the next must be a listed code. It returns the first TransformError or null.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3556Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string LineActually = "3556";
            string XmlTag = "<gMonoPadrao>";
            // Verificar a linha anterior
            string _previous = "3555";
            // Only "3555" passes; a 3556 after 3550 returns -1, so the same tag is tied to a
            // different parent by code.
            if (_previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
            }
            // Verificar a linha posterior
            string _next = "3495;3496;3499;3500;3520;3557;3558;3559;3560;3565;3600;3700;3710;3750;3800;3990;4000";
            // 3520 is accepted after 3556, as it is after 3551, though the 3555 list does not
            // allow it.
            if (_next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(_next));
            }
            return null;
        }
    }
}
