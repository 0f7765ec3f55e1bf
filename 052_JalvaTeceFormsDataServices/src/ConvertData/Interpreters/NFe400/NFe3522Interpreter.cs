/*
 * Checks a 3522 record, tagged gCBSSN: the previous code must be 3520 or 3521, and the next code
 * must be one of those listed. It returns the first TransformError or null, and there is no repeat
 * check.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3522Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string LineActually = "3522";
            string XmlTag = "<gCBSSN>";
            // Verificar a linha anterior
            string _previous = "3520;3521";
            // Accepting 3520 lets 3522 follow 3520 without a 3521; Previous "3521" is found at
            // index 5.
            if (_previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
            }
            // Verificar a linha posterior
            string _next = "3000;3495;3496;3499;3500;3600;3700;3710;3750;3800;3990;4000";
            // Compared with the 3521 list, 3522 is dropped, so no further 3520 group code can
            // follow.
            if (_next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(_next));
            }
            return null;
        }
    }
}
