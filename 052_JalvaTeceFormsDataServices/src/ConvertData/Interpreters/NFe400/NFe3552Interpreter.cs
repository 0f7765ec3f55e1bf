/*
 * Checks a 3552 record, tagged gMonoReten: the previous code must be 3551 or 3550, and the next
 * must be a listed code. The first failing rule gives a TransformError, a passing line gives null,
 * and repeats are not counted.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3552Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string LineActually = "3552";
            string XmlTag = "<gMonoReten>";
            // Verificar a linha anterior
            string _previous = "3551;3550";
            // Accepting 3550 lets 3552 skip 3551; Previous "3550" is found at index 5, while
            // "3553" returns -1.
            if (_previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
            }
            // Verificar a linha posterior
            string _next = "3495;3496;3499;3500;3520;3553;3554;3560;3565;3600;3700;3710;3750;3800;3990;4000";
            // 3553 and 3554 are the only later codes of the run left; 3552 itself is absent, so it
            // cannot follow itself.
            if (_next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(_next));
            }
            return null;
        }
    }
}
