/*
 * Checks a 3561 record, tagged gMonoPadrao: it must follow 3560 directly and be followed by a
 * listed code. It returns the first TransformError or null, and repeats are not counted.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3561Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string LineActually = "3561";
            string XmlTag = "<gMonoPadrao>";
            // Verificar a linha anterior
            string _previous = "3560";
            // Only "3560" passes; for example, Previous "3550" returns -1 although 3551, which
            // carries the same tag, follows 3550.
            if (_previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
            }
            // Verificar a linha posterior
            string _next = "3495;3496;3499;3500;3520;3562;3563;3564;3600;3700;3710;3750;3800;3990;4000";
            // 3562 to 3564 remain of the 3560 run; 3565 is not accepted here, unlike after the
            // 3550 to 3559 codes.
            if (_next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(_next));
            }
            return null;
        }
    }
}
