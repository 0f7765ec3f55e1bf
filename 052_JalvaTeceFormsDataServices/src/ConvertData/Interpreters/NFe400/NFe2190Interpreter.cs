/*
 * Checks a 2190 record: a second occurrence is refused, the previous code may be 2180 or one of
 * the 2100 to 2160 codes, and the next code must be 2191, 2195 or 2200. The first failing test
 * returns its TransformError, otherwise null.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
  internal class NFe2190Interpreter : AbstractInterpreter {
    #region [ Methods ]
    public override TransformError Check(AbstractTransformToXmlEngine engine,
                                                     InterpreterContext ctx) {
      string code = "2190";
      string field = "<gCompraGov>";

      int count = ctx.CountLine(code);
      // checking if exists more than one line of this type
      if (count > 1) {
        return new TransformError(ctx.ActualLine + 1, code, field, "", string.Format(InterpreterHelper.msgRepetLineNfe, code));
      }

      // Unlike the 2180 list, this one contains 2180, so a 2190 may come directly after 2180.
      string validValues = "2180;2160;2150;2140;2130;2120;2110;2100";

      if (validValues.IndexOf(ctx.Previous) < 0) {
        return new TransformError(ctx.ActualLine + 1, code, field, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(validValues));
      }

      validValues = "2191;2195;2200";
      // Because 2191 is allowed next, a 2190 can open a run of 2191 lines.
      if (validValues.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next)) {
        return new TransformError(ctx.ActualLine + 1, code, field, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(validValues));
      }

      return null;
    }
    #endregion
  }
}
