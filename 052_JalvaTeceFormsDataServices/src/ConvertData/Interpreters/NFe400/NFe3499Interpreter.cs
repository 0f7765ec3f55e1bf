/*
 * Checks the position of a 3499 record, tagged gCredPresIBSZFM. A second 3499 is rejected, the
 * previous code must occur in _previous and the next code in _next. The first failed rule returns
 * a TransformError, and success returns null. Its error texts append fixed strings instead of
 * GetFirstFourFields output.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3499Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string LineActually = "3499";
            string XmlTag = "<gCredPresIBSZFM>";
            // Verificar se a linha atual não é repetida
            if (ctx.CountLine(LineActually) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", string.Format(InterpreterHelper.msgRepetLineNfe, LineActually));
            }
            // Verificar a linha anterior
            string _previous = "3569;3568;3567;3566;3565;3564;3563;3562;3561;3560;3559;3558;3557;3556;3555;3554;3553;3552;3551;3550;3522;3521;3495;3494;3493;3492;3491;3490;3489;3488;3487;3486;3484;3483;3482;3481;3480;3466;3000";
            string _previousFF = "3486;3484;3483;3482;3481;3480;3487;3493;3492;3491;3490;3489;3488;3494;3495;3000";
            // The test uses _previous, which also ends with 3000; _previousFF only supplies the
            // text of the error and lists fewer codes than the test accepts.
            if (_previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLinePrevious + _previousFF);
            }
            // Verificar a linha posterior
            string _next = "3000;3500;3600;3700;3710;3750;3800;3990;4000";
            // _nextFF holds the same codes as _next, so the next-line message shows the whole
            // accepted list.
            string _nextFF = "3000;3500;3600;3700;3710;3750;3800;3990;4000";
            if (_next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLineNext + _nextFF);
            }
            return null;
        }
    }
}
