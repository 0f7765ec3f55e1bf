/*
 * Checks the neighbours of a 3320 line against a predecessor list spanning 3002 to 3250 and a
 * successor list of 3000 and listed codes from 3400 to 4000. It returns the error of the first
 * side that fails.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {

  internal class NFe3320Interpreter : AbstractInterpreter {
    public override TransformError? Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {
      string currentCode = "3320";
      string failedField = "<COFINSNT>";
      string truePrevious = "3250;3240;3231;3230;3220;3210;3200;3197;3195;3190;3182;3181;"
                          + "3160;3156;3155;3154;3153;3150;3146;3143;3140;3136;3133;3130;3128;3127;3126;3123;3121;3120;3118;3116;3113;3110;3106;3105;3103;3101;3100;"
                          + "3090;"
                          + "3050;3043;3042;3041;3040;3030;3020;3010;3008;3007;3005;3002;3320";
      // Entries are compared by substring, so a four-digit Previous must equal one whole entry to
      // pass.
      if(truePrevious.IndexOf(ctx.Previous) < 0) {
        return new TransformError(ctx.ActualLine + 1, currentCode, failedField, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(truePrevious));
      }
      // For example, a next line of 3450 passes, while 3330 is not listed and fails.
      string goodNext = "3000;3400;3401;3450;3460;3466;3500;3600;3700;3710;3750;3800;3990;4000";
      if(goodNext.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next)) {
        return new TransformError(ctx.ActualLine + 1, currentCode, failedField, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(goodNext));
      }
      ;
      return null;
    }
  }
}
