/*
 * Accepts a 3462 line only after 3461 and before 3000, 3466 or a listed code from 3500 to 4000,
 * under field <IS>.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {

  internal class NFe3462Interpreter : AbstractInterpreter {
    public override TransformError? Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {
      string currentCode = "3462";
      string failedField = "<IS>";
      // Only 3461 is accepted: for example, a previous line of 3461 passes, while 3450 fails.
      string truePrevious = "3461";
      if(truePrevious.IndexOf(ctx.Previous) < 0) {
        return new TransformError(ctx.ActualLine + 1, currentCode, failedField, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(truePrevious));
      }
      // Neither 3461 nor 3462 is listed, so neither may follow a 3462.
      string goodNext = "3000;"
                       + "3466;3500;3600;3700;3710;3750;3800;3990;4000";
      if(goodNext.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next)) {
        return new TransformError(ctx.ActualLine + 1, currentCode, failedField, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(goodNext));
      }
      ;
      return null;
    }
  }
}
