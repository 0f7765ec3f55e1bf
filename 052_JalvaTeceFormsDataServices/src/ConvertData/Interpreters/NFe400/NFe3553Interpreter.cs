/*
 * Validates a 3553 record, tagged gMonoRet: it must follow one of 3550 to 3552 and precede a
 * listed code. It returns the first TransformError found or null, and no repeat count is made.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3553Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string LineActually = "3553";
            string XmlTag = "<gMonoRet>";
            // Verificar a linha anterior
            string _previous = "3552;3551;3550";
            // Any earlier code of the run is accepted; "3550" is at index 10 of "3552;3551;3550",
            // so 3551 and 3552 are both optional.
            if (_previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
            }
            // Verificar a linha posterior
            string _next = "3495;3496;3499;3500;3520;3554;3560;3565;3600;3700;3710;3750;3800;3990;4000";
            // Only 3554 remains from the 3550 run; the other codes lead to 3560, 3565 or codes
            // outside the run.
            if (_next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(_next));
            }
            return null;
        }
    }
}
