/*
 * Validates a 3500 record, tagged impostoDevol. Unlike the 3496 to 3499 checks, it makes no repeat
 * count, so several 3500 lines can pass. It requires the previous code to appear in a long list
 * and the next record to be a 3501. It returns the first TransformError hit, or null.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3500Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string LineActually = "3500";
            string XmlTag = "<impostoDevol>";
            // Verificar a linha anterior
            string _previous = "3569;3568;3567;3566;3565;3564;3563;3562;3561;3560;3559;3558;3557;3556;3555;3554;3553;3552;3551;3550;3522;3521;3499;3498;34977;3496;3495;3494;3493;3492;3491;3490;3489;3488;3487;3486;3484;3483;3482;3481;3480;3467;3466;3462;3461;3460;3450;3401;3400;3331;3330;3320;3310;3300;3250;3240;3231;3230;3220;3210;3200;3197;3195;3190;3182;3181;3160;3156;3155;3154;3153;3150;3146;3143;3140;3136;3133;3130;3128;3127;3126;3123;3121;3120;3118;3116;3113;3110;3106;3105;3103;3101;3100;3090;3050;3043;3042;3041;3040;3030;3020;3010;3008;3007;3005;3002;3000";
            // The list spans codes from 3569 down to 3000, so 3500 can follow many records, for
            // example 3522, 3499, 3300 or 3000.
            if (_previous.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
            }
            // Verificar a linha posterior
            string _next = "3501";
            // With _next "3501", only 3501 passes; for example, Next "3600" returns -1 and yields
            // the next-line error.
            if (_next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, LineActually, XmlTag, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(_next));
            }
            return null;
        }
    }
}
