/*
 * Checks a 4000 record, which errors label with the tag text <ICMSTot>. Ctx may count at most one;
 * it must follow 3990 or any code accepted before 3990, and it must be followed by a listed code
 * from 4100 up to 5000. The first failed step returns its TransformError, and null means all steps
 * passed.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
  class NFe4000Interpreter : AbstractInterpreter
  {
    /// <summary>
    /// Validação
    /// </summary>
    /// <param name="engine"></param>
    /// <param name="ctx"></param>
    /// <returns></returns>
    public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
    {
      var _actualline = "4000";
      var _tag = "<ICMSTot>";

      // The repeat check runs before the neighbour checks, so a second 4000 reports repetition
      // even when its neighbours are wrong too.
      if (ctx.CountLine(_actualline) > 1)
      {
        return new TransformError(ctx.ActualLine + 1,
                                       _actualline,
                                       _tag,
                                       string.Empty,
                                       string.Format(InterpreterHelper.msgRepetLineNfe, _actualline));
      }

      // This is the 3990 check's list with "3990" prefixed; "3800" at index 5, or any earlier
      // listed code, is accepted as well.
      var _previous = "3990;3800;3750;3710;3700;3600;3569;3568;3567;3566;3565;3564;3563;3562;3561;3560;3559;3558;3557;3556;3555;3554;3553;3552;3551;3550;3522;3521;3501;3499;3498;3497;3496;3495;3494;3493;3492;3491;3490;3489;3488;3487;3486;3484;3483;3482;3481;3480;3467;3466;3462;3461;3460;3450;3401;3400;3331;3330;3320;3310;3300;3250;3240;3231;3230;3220;3210;3200;3197;3195;3190;3182;3181;3160;3156;3155;3154;3153;3150;3146;3143;3140;3136;3133;3130;3128;3127;3126;3123;3121;3120;3118;3116;3113;3110;3106;3105;3103;3101;3100;3090;3050;3043;3042;3041;3040;3030;3020;3010;3008;3007;3005;3002;3000";
      if (_previous.IndexOf(ctx.Previous) < 0)
      {
        return new TransformError(ctx.ActualLine + 1,
                                       _actualline,
                                       _tag,
                                       string.Empty,
                                       InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
      }

      // No code below 4000 is listed, so no 3000-range record may follow; "4350" is found at index
      // 15 and "5000" at index 25.
      var _next = "4100;4200;4300;4350;4400;5000";
      if (_next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
      {
        return new TransformError(ctx.ActualLine + 1,
                                       _actualline,
                                       _tag,
                                       string.Empty,
                                       InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(_next));
      }

      return null;
    }
  }
}
