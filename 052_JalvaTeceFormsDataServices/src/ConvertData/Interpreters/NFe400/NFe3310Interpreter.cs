/*
 * Accepts a 3310 line between the same neighbours as 3300. Before it may come 3000, a listed code
 * from 3002 to 3197, or 3200 to 3250; after it, 3000 or a listed code from 3400 to 4000. Errors
 * carry field <COFINSQtde>.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {

  internal class NFe3310Interpreter : AbstractInterpreter {
    public override TransformError? Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {
      string currentCode = "3310";
      string failedField = "<COFINSQtde>";
      string truePrevious = "3250;3240;3231;3230;3220;3210;3200;3197;3195;3190;3182;3181;"
                          + "3160;3156;3155;3154;3153;3150;3146;3143;3140;3136;3133;3130;3128;3127;3126;3123;3121;3120;3118;3116;3113;3110;3106;3105;3103;3101;3100;"
                          + "3090;"
                          + "3050;3043;3042;3041;3040;3030;3020;3010;3008;3007;3005;3002;"
                          + "3000";
      // For example, a previous line of 3240 is found near the start of the list and passes, while
      // 3300 is not listed and returns the previous-line error.
      if(truePrevious.IndexOf(ctx.Previous) < 0) {
        return new TransformError(ctx.ActualLine + 1, currentCode, failedField, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(truePrevious));
      }
      string goodNext = "3000;"
                      + "3400;3401;3450;3460;3466;3500;3600;3700;3710;3750;3800;3990;4000";
      // An empty ctx.Next is an error no matter what the list holds.
      if(goodNext.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next)) {
        return new TransformError(ctx.ActualLine + 1, currentCode, failedField, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(goodNext));
      }
      ;
      return null;
    }
  }
}
