/*
 * Checks a 3466 line under field <IBSCBS>. The previous line may be any code in the long list,
 * which now includes 3460 to 3462 and 3180. The next line may be 3000, 3467, 3488, 3493 to 3496,
 * 3499, 3500, 3520 or a listed code from 3600 to 4000.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {

  internal class NFe3466Interpreter : AbstractInterpreter {
    public override TransformError? Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {
      string currentCode = "3466";
      string failedField = "<IBSCBS>";
      // For example, a previous line of 3462 is found at the start of the list and passes, so a
      // 3466 can follow the 3460 group.
      string truePrevious = "3462;3461;3460;3450;3401;3400;3331;3330;3320;3310;3300;3250;3240;3231;3230;3220;3210;3200;3197;3195;3190;3182;3181;3180;"
                          + "3160;3156;3155;3154;3153;3150;3146;3143;3140;3136;3133;3130;3128;3127;3126;3123;3121;3120;3118;3116;3113;3110;3106;3105;3103;3101;3100;"
                          + "3090;3043;3042;3041;3040;3050;3030;3020;3010;3008;3007;3005;3002;"
                          + "3000";
      if(truePrevious.IndexOf(ctx.Previous) < 0) {
        return new TransformError(ctx.ActualLine + 1, currentCode, failedField, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(truePrevious));
      }
      // This list is not in numeric order; IndexOf scans the whole string, so 3467 is found just
      // as 3520 is.
      string goodNext = "3000;"
                       + "3500;3488;3493;3494;3495;3496;3467;3499;3520;3600;3700;3710;3750;3800;3990;4000";
      if(goodNext.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next)) {
        return new TransformError(ctx.ActualLine + 1, currentCode, failedField, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(goodNext));
      }
      ;
      return null;
    }
  }
}
