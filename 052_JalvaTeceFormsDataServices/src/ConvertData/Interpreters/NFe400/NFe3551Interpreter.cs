/*
 * Checks a 3551 record, tagged gMonoPadrao: it must come straight after 3550 and be followed by a
 * listed code. It returns the first TransformError or null, with no repeat check.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3551Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string LineActually = "3551";
            string XmlTag = "<gMonoPadrao>";
            // Verificar a linha anterior
            string _previous = "3550";
            if (_previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
            }
            // Verificar a linha posterior
            string _next = "3495;3496;3499;3500;3520;3552;3553;3554;3560;3565;3600;3700;3710;3750;3800;3990;4000";
            // 3550 and 3551 are absent and 3552 to 3554 remain, so the run only moves forward;
            // 3520 is accepted here though the 3550 list lacks it.
            if (_next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(_next));
            }
            return null;
        }
    }
}
