/*
 * Accepts a 3461 line only directly after 3460 and before 3000, 3462, 3466 or a listed code from
 * 3500 to 4000.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {

  internal class NFe3461Interpreter : AbstractInterpreter {
    public override TransformError? Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {
      string currentCode = "3461";
      string failedField = "<IS>";
      // With a single entry and no separator, a four-digit Previous passes only when it is exactly
      // 3460.
      string truePrevious = "3460";
      if(truePrevious.IndexOf(ctx.Previous) < 0) {
        return new TransformError(ctx.ActualLine + 1, currentCode, failedField, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(truePrevious));
      }
      // For example, a next line of 3466 passes, so a 3462 need not come between them.
      string goodNext = "3000;"
                       + "3462;3466;3500;3600;3700;3710;3750;3800;3990;4000";
      if(goodNext.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next)) {
        return new TransformError(ctx.ActualLine + 1, currentCode, failedField, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(goodNext));
      }
      ;
      return null;
    }
  }
}
