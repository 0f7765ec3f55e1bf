/*
 * Checks a 2160 record against the codes around it, using the same two lists as the 2150 check. As
 * a result, 2150 and 2160 lines may repeat or follow each other in either order, and null means
 * the line is accepted.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
  internal class NFe2160Interpreter : AbstractInterpreter {
    #region [ Methods ]
    public override TransformError Check(AbstractTransformToXmlEngine engine,
                                                     InterpreterContext ctx) {
      string code = "2160";
      string field = "<refNFeSig>";

      string validValues = "2160;2150;2140;2130;2120;2110;2100";

      // IndexOf scans the whole list as one string, so a Previous of "2140" is found at index 10
      // and passes.
      if (validValues.IndexOf(ctx.Previous) < 0) {
        return new TransformError(ctx.ActualLine + 1, code, field, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(validValues));
      }

      validValues = "2110;2120;2130;2140;2150;2160;2180;2190;2195;2200";
      if (validValues.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next)) {
        return new TransformError(ctx.ActualLine + 1, code, field, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(validValues));
      }

      return null;
    }
    #endregion
  }
}
