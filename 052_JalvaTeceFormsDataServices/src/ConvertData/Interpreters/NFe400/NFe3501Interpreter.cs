/*
 * Checks that a 3501 record, tagged IPI, comes right after a 3500 and is followed by a code from
 * the next list. It returns the matching TransformError or null, and it makes no repeat check.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3501Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string LineActually = "3501";
            string XmlTag = "<IPI>";
            // Verificar a linha anterior
            string _previous = "3500";
            if (_previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
            }
            // Verificar a linha posterior
            string _next = "3000;3300;3500;3600;3700;3710;3750;3800;3990;4000";
            // 3500 is in this list, so a 3500 and 3501 pair can be followed by another 3500, which
            // works only because 3500 is not counted for repeats.
            if (_next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(_next));
            }
            return null;
        }
    }
}
