/*
 * Checks a 3401 line under field <COFINSST>. It accepts the same predecessors as 3400 (3000,
 * listed codes up to 3331, and 3450) and returns null once both neighbours are found.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {

  internal class NFe3401Interpreter : AbstractInterpreter {
    public override TransformError? Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {
      string currentCode = "3401";
      string failedField = "<COFINSST>";
      // 3400 is not in this list, so a 3400 followed by a 3401 gives the previous-line error.
      string truePrevious = "3450;3331;3330;3320;3310;3300;3250;3240;3231;3230;3220;3210;3200;3197;3195;3190;3182;3181;"
                          + "3160;3156;3155;3154;3153;3150;3146;3143;3140;3136;3133;3130;3128;3127;3126;3123;3121;3120;3118;3116;3113;3110;3106;3105;3103;3101;3100;"
                          + "3090;"
                          + "3050;3043;3042;3041;3040;3030;3020;3010;3008;3007;3005;3002;"
                          + "3000";
      if(truePrevious.IndexOf(ctx.Previous) < 0) {
        return new TransformError(ctx.ActualLine + 1, currentCode, failedField, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(truePrevious));
      }
      // This list matches 3400's: after 3401 the next line
      // is 3000, 3450, 3460, 3466 or a code from 3500 upward.
      string goodNext = "3000;"
                      + "3450;3460;3466;3500;3600;3700;3710;3750;3800;3990;4000";
      // Because of the ||, an empty ctx.Next fails on its own.
      if(goodNext.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next)) {
        return new TransformError(ctx.ActualLine + 1, currentCode, failedField, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(goodNext));
      }
      ;
      return null;
    }
  }
}
