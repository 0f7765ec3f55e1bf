/*
 * Checks a 3562 record, tagged gMonoReten: the previous code must be 3561 or 3560, and the next
 * must be a listed code. The first failing rule returns a TransformError, a passing line returns
 * null, and there is no repeat count.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3562Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string LineActually = "3562";
            string XmlTag = "<gMonoReten>";
            // Verificar a linha anterior
            string _previous = "3561;3560";
            // Previous "3560" is found at index 5, so 3561 is optional before 3562.
            if (_previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
            }
            // Verificar a linha posterior
            string _next = "3495;3496;3499;3500;3520;3563;3564;3600;3700;3710;3750;3800;3990;4000";
            // 3560, 3561 and 3562 are absent, so the run can only go on to 3563, 3564 or leave it.
            if (_next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(_next));
            }
            return null;
        }
    }
}
