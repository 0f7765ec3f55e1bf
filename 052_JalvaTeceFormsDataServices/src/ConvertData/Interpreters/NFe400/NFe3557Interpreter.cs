/*
 * Checks a 3557 record, tagged gMonoReten: the previous code must be 3556 or 3555, and the next
 * must be a listed code. The first failing rule returns a TransformError, a passing line returns
 * null, and there is no repeat count.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3557Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string LineActually = "3557";
            string XmlTag = "<gMonoReten>";
            // Verificar a linha anterior
            string _previous = "3556;3555";
            // Previous "3555" is found at index 5 and passes, so 3556 is optional; "3552" returns
            // -1 even though it carries the same tag.
            if (_previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
            }
            // Verificar a linha posterior
            string _next = "3495;3496;3499;3500;3520;3558;3559;3560;3565;3600;3700;3710;3750;3800;3990;4000";
            // 3556 and 3557 are absent, so the run can only move on to 3558, 3559 or out of it.
            if (_next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(_next));
            }
            return null;
        }
    }
}
