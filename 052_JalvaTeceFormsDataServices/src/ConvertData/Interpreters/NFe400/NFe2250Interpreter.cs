/*
 * Checks a 2250 record: it may occur once, it must follow 2210 exactly, and the next code must be
 * 2250, 2300, 2400, 2500 or 2550. A pass returns null, and any failure returns a TransformError
 * carrying ActualLine + 1.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
  internal class NFe2250Interpreter : AbstractInterpreter {
    #region [ Methods ]
    public override TransformError Check(AbstractTransformToXmlEngine engine,
                                                     InterpreterContext ctx) {
      string code = "2250";
      string field = "<avulsa>";

      int count = ctx.CountLine(code);
      // checking if exists more than one line of this type
      if (count > 1) {
        return new TransformError(ctx.ActualLine + 1, code, field, "", string.Format(InterpreterHelper.msgRepetLineNfe, code));
      }

      if (ctx.Previous != "2210") {
        return new TransformError(ctx.ActualLine + 1, code, field, "", InterpreterHelper.msgFailedLinePrevious + "2210");
      }

      // 2300 is in this list and the 2300 check accepts 2250 before it, so the sequence 2210,
      // 2250, 2300 passes both checks.
      string validValues = "2250;2300;2400;2500;2550";
      if (validValues.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next)) {
        return new TransformError(ctx.ActualLine + 1, code, field, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(validValues));
      }

      return null;
    }
    #endregion
  }
}
