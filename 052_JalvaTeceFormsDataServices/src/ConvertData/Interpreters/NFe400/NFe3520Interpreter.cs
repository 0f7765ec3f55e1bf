/*
 * Validates the placement of a 3520 record, tagged gTribSN. The previous code must occur in the
 * list, and the next must be 3521 or 3522, so 3520 is always followed by at least one of them. A
 * failure returns a TransformError, and success returns null.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3520Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string LineActually = "3520";
            string XmlTag = "<gTribSN>";
            // Verificar a linha anterior
            string _previous = "3466;3480;3481;3482;3483;3484;3486;3487;3488;3551;3552;3553;3554;3556;3557;3558;3559;3561;3562;3563;3564;3566;3567;3568;3569;3493;3494";
            // The previous codes are listed in no strict order; IndexOf searches the whole string,
            // so order does not affect the result.
            if (_previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
            }
            // Verificar a linha posterior
            string _next = "3521;3522";
            // Next "3522" is found at index 5 and passes, while "3500" returns -1 and yields the
            // next-line error.
            if (_next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(_next));
            }
            return null;
        }
    }
}
