/*
 * Checks a 2150 record only by its neighbours: the previous record code must occur in one
 * semicolon list and the next code in another. The first failing test returns a TransformError,
 * and a pass returns null.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
  internal class NFe2150Interpreter : AbstractInterpreter {
    #region [ Methods ]
    public override TransformError Check(AbstractTransformToXmlEngine engine,
                                                     InterpreterContext ctx) {
      string code = "2150";
      string field = "<refECF>";

      string validValues = "2160;2150;2140;2130;2120;2110;2100";

      if (validValues.IndexOf(ctx.Previous) < 0) {
        return new TransformError(ctx.ActualLine + 1, code, field, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(validValues));
      }

      validValues = "2110;2120;2130;2140;2150;2160;2180;2190;2195;2200";
      // IndexOf finds an empty string at index 0, so only the IsNullOrEmpty test rejects a 2150
      // with no next code.
      if (validValues.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next)) {
        return new TransformError(ctx.ActualLine + 1, code, field, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(validValues));
      }

      return null;
    }
    #endregion
  }
}
