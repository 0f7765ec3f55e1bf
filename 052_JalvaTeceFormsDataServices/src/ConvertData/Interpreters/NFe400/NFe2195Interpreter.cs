/*
 * Checks a 2195 record, which may repeat: 2100 to 2160, 2180, 2190, 2191 or another 2195 may
 * precede it, and only 2195 or 2200 may follow. A passing run of 2195 lines therefore ends at
 * 2200, and null means accepted.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
  internal class NFe2195Interpreter : AbstractInterpreter {
    #region [ Methods ]
    public override TransformError Check(AbstractTransformToXmlEngine engine,
                                                     InterpreterContext ctx) {
      string code = "2195";
      string field = "<gPagAntecipado>";

      string validValues = "2195;2190;2191;2180;2160;2150;2140;2130;2120;2110;2100";

      // The list is searched as one string, so a Previous of "2191" is found at index 10 and
      // passes.
      if (validValues.IndexOf(ctx.Previous) < 0) {
        return new TransformError(ctx.ActualLine + 1, code, field, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(validValues));
      }

      validValues = "2195;2200";
      if (validValues.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next)) {
        return new TransformError(ctx.ActualLine + 1, code, field, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(validValues));
      }

      return null;
    }
    #endregion
  }
}
