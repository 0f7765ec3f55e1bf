/*
 * Checks a 2200 record: it may occur once, it may follow 2100 to 2160, 2180, 2190, 2191 or 2195,
 * and it must be followed directly by 2210. A failure returns a TransformError, and null means
 * accepted.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
  internal class NFe2200Interpreter : AbstractInterpreter {
    #region [ Methods ]
    public override TransformError Check(AbstractTransformToXmlEngine engine,
                                                     InterpreterContext ctx) {
      string code = "2200";
      string field = "<emit>";

      // The count test runs first, so a repeated 2200 gets the repetition message even when its
      // neighbours are valid.
      int count = ctx.CountLine(code);
      // checking if exists more than one line of this type
      if (count > 1) {
        return new TransformError(ctx.ActualLine + 1, code, field, "", string.Format(InterpreterHelper.msgRepetLineNfe, code));
      }

      string validValues = "2195;2190;2191;2180;2160;2150;2140;2130;2120;2110;2100";

      if (validValues.IndexOf(ctx.Previous) < 0) {
        return new TransformError(ctx.ActualLine + 1, code, field, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(validValues));
      }

      // A null or empty Next differs from "2210", so it also fails here.
      if (ctx.Next != "2210" || string.IsNullOrEmpty(ctx.Next)) {
        return new TransformError(ctx.ActualLine + 1, code, field, "", InterpreterHelper.msgFailedLineNext + "2210");
      }

      return null;
    }
    #endregion
  }
}
