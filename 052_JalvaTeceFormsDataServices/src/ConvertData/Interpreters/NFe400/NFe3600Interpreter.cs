/*
 * Checks the placement of a 3600 record in three steps and returns the first TransformError met.
 * The steps reject a repeat count above one, a previous code missing from a long list of codes
 * between 3000 and 3569, and a next code other than 3000 or a listed code from 3700 to 4000. Null
 * means every step passed.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
  /// <summary>
  /// Interpreta Tag [det]
  /// </summary>
  class NFe3600Interpreter : AbstractInterpreter
  {
    /// <summary>
    /// Validação
    /// </summary>
    /// <param name="engine"></param>
    /// <param name="ctx"></param>
    /// <returns></returns>
    public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
    {
      var _actualline = "3600";
      var _tag = "<det>";

      // A ctx.CountLine result of 0 or 1 passes; 2 or more yields the repetition message formatted
      // with "3600", before either neighbour is examined.
      if (ctx.CountLine(_actualline) > 1)
      {
        return new TransformError(ctx.ActualLine + 1,
                            _actualline,
                            _tag,
                            string.Empty,
                            string.Format(InterpreterHelper.msgRepetLineNfe, _actualline));
      }

      // The checks for 3700, 3710, 3750, 3800, 3990 and 4000 reuse this list with their own
      // predecessors in front, so a code added here is not accepted by those checks unless it is
      // added to their lists too.
      var _previous = "3569;3568;3567;3566;3565;3564;3563;3562;3561;3560;3559;3558;3557;3556;3555;3554;3553;3552;3551;3550;3522;3521;3501;3499;3498;3497;3496;3495;3494;3493;3492;3491;3490;3489;3488;3487;3486;3484;3483;3482;3481;3480;3467;3466;3462;3461;3460;3450;3401;3400;3331;3330;3320;3310;3300;3250;3240;3231;3230;3220;3210;3200;3197;3195;3190;3182;3181;3160;3156;3155;3154;3153;3150;3146;3143;3140;3136;3133;3130;3128;3127;3126;3123;3121;3120;3118;3116;3113;3110;3106;3105;3103;3101;3100;3090;3050;3043;3042;3041;3040;3030;3020;3010;3008;3007;3005;3002;3000";
      if (_previous.IndexOf(ctx.Previous) < 0)
      {
        return new TransformError(ctx.ActualLine + 1,
                                       _actualline,
                                       _tag,
                                       string.Empty,
                                       InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
      }

      var _next = "3000;3700;3710;3750;3800;3990;4000";
      // "3000" sits at index 0, so a 3600 record may be followed by a new 3000 record; an empty
      // ctx.Next passes IndexOf and is then rejected.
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
