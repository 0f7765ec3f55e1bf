/*
 * Validates a 3563 record, tagged gMonoRet: the previous code must be one of 3560 to 3562, and the
 * next must be a listed code. It returns the first TransformError found or null, without counting
 * repeats.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3563Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string LineActually = "3563";
            string XmlTag = "<gMonoRet>";
            // Verificar a linha anterior
            string _previous = "3562;3561;3560";
            // "3560" sits at index 10 here, so 3563 may follow 3560 with no 3561 or 3562 between
            // them.
            if (_previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
            }
            // Verificar a linha posterior
            string _next = "3495;3496;3499;3500;3520;3564;3600;3700;3710;3750;3800;3990;4000";
            // 3564 is the only code of the 3560 run still allowed; the others include 3520, 3500
            // and 4000.
            if (_next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(_next));
            }
            return null;
        }
    }
}
