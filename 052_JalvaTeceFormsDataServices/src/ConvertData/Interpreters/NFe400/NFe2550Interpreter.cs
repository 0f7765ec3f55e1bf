/*
 * Checks a 2550 record, which has no repetition limit: it may follow 2210, 2250, 2300, 2310, 2400,
 * 2500 or another 2550, and it must be followed by 2550 or 3000. A passing run of 2550 lines
 * therefore ends at 3000.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400 {
  internal class NFe2550Interpreter : AbstractInterpreter {
    #region [ Methods ]
    public override TransformError Check(AbstractTransformToXmlEngine engine,
                                                     InterpreterContext ctx) {
      string code = "2550";
      string field = "<autXML>";

      string validValues = "2550;2500;2400;2310;2300;2250;2210";

      if (validValues.IndexOf(ctx.Previous) < 0) {
        return new TransformError(ctx.ActualLine + 1, code, field, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(validValues));
      }

      validValues = "2550;3000";
      if (validValues.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next)) {
        return new TransformError(ctx.ActualLine + 1, code, field, "", InterpreterHelper.msgFailedLineNext + "3000");
      }

      // Reaching here means both neighbour tests passed, and because of the order of the tests a
      // bad Previous is reported ahead of a bad Next.
      return null;
    }
    #endregion
  }
}
