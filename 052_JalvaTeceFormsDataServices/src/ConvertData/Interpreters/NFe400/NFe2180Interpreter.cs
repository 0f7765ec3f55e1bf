/*
 * Checks a 2180 record in three steps: it may occur at most once, it must follow one of the 2100
 * to 2160 codes, and it must be followed by 2190, 2195 or 2200. The first failure returns its
 * TransformError, and null means the line is accepted.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
  internal class NFe2180Interpreter : AbstractInterpreter {
    #region [ Methods ]
    public override TransformError Check(AbstractTransformToXmlEngine engine,
                                                     InterpreterContext ctx) {
      string code = "2180";
      string field = "<ide>";

      // CountLine(code) is compared with 1: a result of 0 or 1 passes, while 2 or more fails
      // before any order test runs.
      int count = ctx.CountLine(code);
      // checking if exists more than one line of this type
      if (count > 1) {
        return new TransformError(ctx.ActualLine + 1, code, field, "", string.Format(InterpreterHelper.msgRepetLineNfe, code));
      }

      string validValues = "2160;2150;2140;2130;2120;2110;2100";

      if (validValues.IndexOf(ctx.Previous) < 0) {
        return new TransformError(ctx.ActualLine + 1, code, field, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(validValues));
      }

      validValues = "2190;2195;2200";
      if (validValues.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next)) {
        return new TransformError(ctx.ActualLine + 1, code, field, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(validValues));
      }

      return null;
    }
    #endregion
  }
}
