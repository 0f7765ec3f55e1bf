/*
 * Checks a 2300 record: it may occur once, it must follow 2210 or 2250, and it must be followed
 * directly by 2310. That 2310 in turn requires 2300 before it, so the two lines are paired.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
  internal class NFe2300Interpreter : AbstractInterpreter {
    #region [ Methods ]
    public override TransformError Check(AbstractTransformToXmlEngine engine,
                                                     InterpreterContext ctx) {
      string code = "2300";
      string field = "<dest>";

      int count = ctx.CountLine(code);
      // checking if exists more than one line of this type
      if (count > 1) {
        return new TransformError(ctx.ActualLine + 1, code, field, "", string.Format(InterpreterHelper.msgRepetLineNfe, code));
      }

      string validValues = "2210;2250";

      // "2210;2250" is searched as one string, so a Previous of "2250" is found at index 5 and
      // passes, while "2200" is not found and fails.
      if (validValues.IndexOf(ctx.Previous) < 0) {
        return new TransformError(ctx.ActualLine + 1, code, field, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(validValues));
      }

      // A null or empty Next differs from "2310", so it also fails here.
      if (ctx.Next != "2310" || string.IsNullOrEmpty(ctx.Next)) {
        return new TransformError(ctx.ActualLine + 1, code, field, "", InterpreterHelper.msgFailedLineNext + "2310");
      }

      return null;
    }
    #endregion
  }
}
