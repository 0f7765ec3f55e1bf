/*
 * Validates a 3555 record, tagged gIBSMonoAdValorem: it must come right after 3488 and be followed
 * by a listed code. The first failure returns a TransformError, success returns null, and there is
 * no repeat check.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3555Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string LineActually = "3555";
            string XmlTag = "<gIBSMonoAdValorem>";
            // Verificar a linha anterior
            string _previous = "3488";
            // 3488 is also the only previous code the 3550 check accepts, so after a 3488 either
            // 3550 or 3555 may start a run.
            if (_previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
            }
            // Verificar a linha posterior
            string _next = "3495;3496;3499;3500;3556;3557;3558;3559;3560;3565;3600;3700;3710;3750;3800;3990;4000";
            // 3556 to 3559 hold the place here that 3551 to 3554 hold after 3550, alongside 3560,
            // 3565 and codes outside the run.
            if (_next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(_next));
            }
            return null;
        }
    }
}
