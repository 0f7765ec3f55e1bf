/*
 * Validates a 3560 record, tagged gCBSMonoAdRem. The previous code must be in a list covering
 * 3488, 3454 and the 3550 and 3555 runs, and the next must be a listed code such as 3561 to 3564.
 * The first failure returns a TransformError, success returns null, and there is no repeat check.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3560Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// The 3550 and 3555 codes are in the previous list, so a chain may reach 3560 with no
        /// child records.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string LineActually = "3560";
            string XmlTag = "<gCBSMonoAdRem>";
            // Verificar a linha anterior
            string _previous = "3559;3558;3557;3556;3555;3554;3553;3552;3551;3550;3488;3454";
            // Previous "3488" is found at index 50 and passes, so 3560 can also follow 3488 with
            // no 3550 or 3555 run before it.
            if (_previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
            }
            // Verificar a linha posterior
            string _next = "3495;3496;3499;3500;3561;3562;3563;3564;3600;3700;3710;3750;3800;3990;4000";
            // 3565 is not in this list, unlike after the 3550 and 3555 codes, and 3520 is absent
            // too.
            if (_next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(_next));
            }
            return null;
        }
    }
}
