/*
 * Validates where a 3496 record, tagged gCredPresOper, may sit in the text input. Check first
 * rejects a second 3496, then requires the neighbouring record codes held in ctx to appear in
 * fixed semicolon-separated lists. It returns the first TransformError found, or null when the
 * line is accepted.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3496Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string LineActually = "3496";
            // XmlTag is only passed to TransformError as a label; Check writes no XML.
            string XmlTag = "<gCredPresOper>";
            // Verificar se a linha atual não é repetida
            if (ctx.CountLine(LineActually) > 1)
            {
                // CountLine counts 3496 lines, so one occurrence passes and a second gives this
                // error; the reported row is ctx.ActualLine plus one.
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", string.Format(InterpreterHelper.msgRepetLineNfe, LineActually));
            }
            // Verificar a linha anterior
            string _previous = "3569;3568;3567;3566;3565;3564;3563;3562;3561;3560;3559;3558;3557;3556;3555;3554;3553;3552;3551;3550;3522;3521;3495;3494;3493;3492;3491;3490;3489;3488;3487;3486;3484;3483;3482;3481;3480;3466";
            if (_previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
            }
            // Verificar a linha posterior
            string _next = "3000;3497;3498;3500;3600;3700;3710;3750;3800;3990;4000";
            // IndexOf runs first, and an empty ctx.Next returns 0 there, but IsNullOrEmpty then
            // rejects it, so an empty next code always fails.
            if (_next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(_next));
            }
            return null;
        }
    }
}
