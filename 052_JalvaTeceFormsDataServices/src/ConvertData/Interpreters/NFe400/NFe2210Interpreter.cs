/*
 * Checks a 2210 record: it may occur once, it must come right after 2200, and it must be followed
 * by 2250, 2300, 2400, 2500 or 2550. The first failing test returns its TransformError, and null
 * means accepted.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
  internal class NFe2210Interpreter : AbstractInterpreter {
    #region [ Methods ]
    public override TransformError Check(AbstractTransformToXmlEngine engine,
                                                     InterpreterContext ctx) {
      string code = "2210";
      string field = "<enderEmit>";

      int count = ctx.CountLine(code);
      // checking if exists more than one line of this type
      if (count > 1) {
        return new TransformError(ctx.ActualLine + 1, code, field, "", string.Format(InterpreterHelper.msgRepetLineNfe, code));
      }

      // Previous is compared by exact equality here, not by list search, so 2200 is the only
      // accepted predecessor.
      if (ctx.Previous != "2200") {
        return new TransformError(ctx.ActualLine + 1, code, field, "", InterpreterHelper.msgFailedLinePrevious + "2200");
      }

      string validValues = "2250;2300;2400;2500;2550;2300";
      // An empty Next matches IndexOf at index 0, so only IsNullOrEmpty rejects it.
      if (validValues.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next)) {
        return new TransformError(ctx.ActualLine + 1, code, field, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(validValues));
      }

      return null;
    }
    #endregion
  }
}
