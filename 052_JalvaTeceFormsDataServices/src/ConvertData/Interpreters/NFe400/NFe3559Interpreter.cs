/*
 * Checks a 3559 record, tagged gpBioDiferenca, the last code of the 3555 run: the previous code
 * must be 3555 to 3558, and the next must be a listed code. The first failure is returned as a
 * TransformError, otherwise null.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3559Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string LineActually = "3559";
            string XmlTag = "<gpBioDiferenca>";
            // Verificar a linha anterior
            string _previous = "3558;3557;3556;3555";
            // Every earlier code of the run is accepted; "3555" is found at index 15, so 3559
            // directly after 3555 passes.
            if (_previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
            }
            // Verificar a linha posterior
            string _next = "3495;3496;3499;3500;3520;3560;3565;3600;3700;3710;3750;3800;3990;4000";
            // No code from 3555 to 3559 is listed, so the run ends at 3559 and the input must move
            // on.
            if (_next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(_next));
            }
            return null;
        }
    }
}
