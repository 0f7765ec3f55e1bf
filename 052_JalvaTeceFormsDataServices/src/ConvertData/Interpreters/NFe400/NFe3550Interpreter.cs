/*
 * Validates a 3550 record, tagged gIBSMonoAdRem: it must follow a 3488 and be followed by a code
 * in the next list. The first rule broken returns a TransformError, otherwise null, and no repeat
 * count is done.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3550Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string LineActually = "3550";
            string XmlTag = "<gIBSMonoAdRem>";
            // Verificar a linha anterior
            string _previous = "3488";
            if (_previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
            }
            // Verificar a linha posterior
            string _next = "3495;3496;3499;3500;3551;3552;3553;3554;3560;3565;3600;3700;3710;3750;3800;3990;4000";
            // Next may be one of 3551 to 3554, which form the 3550 run, 3560 or 3565, or codes
            // such as 3500 and 4000 that leave the run; 3000 is not accepted here.
            if (_next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(_next));
            }
            return null;
        }
    }
}
