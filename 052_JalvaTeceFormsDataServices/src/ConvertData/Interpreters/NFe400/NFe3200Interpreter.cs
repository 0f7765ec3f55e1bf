/*
 * Rejects a 3200 line unless the line before it is 3000 or one of the listed codes from 3002 to
 * 3197, and the line after it is 3000 or one of the listed codes from 3240 to 4000. It returns
 * null when both neighbours pass.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {

  /// <summary>
  /// Checks that a 3200 line sits between allowed neighbours. As 3220 to 3231, it accepts the
  /// codes 3002 to 3050 before it.
  /// </summary>
  internal class NFe3200Interpreter : AbstractInterpreter {
    public override TransformError? Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {
      string currentCode = "3200";
      string failedField = "<PISAliq>";
      // Every entry is four digits and entries are split by ';', so a four-digit code is found by
      // IndexOf only when it equals a whole entry. For example, 3100 passes, while 3199 gives -1
      // and an error.
      string truePrevious = "3197;3195;3190;3182;3181;"
                          + "3160;3156;3155;3154;3153;3150;3146;3143;3140;3136;3133;3130;3128;3127;3126;3123;3121;3120;3118;3116;3113;3110;3106;3105;3103;3101;3100;"
                          + "3090;"
                          + "3050;3043;3042;3041;3040;3030;3020;3010;3008;3007;3005;3002;"
                          + "3000";
      if(truePrevious.IndexOf(ctx.Previous) < 0) {
        return new TransformError(ctx.ActualLine + 1, currentCode, failedField, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(truePrevious));
      }
      string goodNext = "3000;"
                      +"3240;3250;3300;3310;3320;3330;3331;3400;3401;3450;3460;3466;3500;3600;3700;3710;3750;3800;3990;4000";
      // The next list leaves out 3200 to 3231, so none of those codes may directly follow a 3200.
      if(goodNext.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next)) {
        return new TransformError(ctx.ActualLine + 1, currentCode, failedField, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(goodNext));
      }
      ;
      return null;
    }
  }
}
