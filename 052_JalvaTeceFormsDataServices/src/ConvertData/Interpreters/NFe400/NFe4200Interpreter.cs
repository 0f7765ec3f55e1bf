/*
 * Checks a 4200 record: ctx may count at most one, it must be preceded by 4100 or 4000, and it
 * must be followed by one of the listed codes. The first failure is returned as a TransformError,
 * and null means all checks passed.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
  class NFe4200Interpreter : AbstractInterpreter
  {
    /// <summary>
    /// Validação
    /// </summary>
    /// <param name="engine"></param>
    /// <param name="ctx"></param>
    /// <returns></returns>
    public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
    {
      var _actualline = "4200";
      var _tag = "<RETTrib>";

      // The repeat check comes first, so a duplicated 4200 is reported as a repetition rather than
      // as a misplaced record.
      if (ctx.CountLine(_actualline) > 1)
      {
        return new TransformError(ctx.ActualLine + 1,
                                       _actualline,
                                       _tag,
                                       string.Empty,
                                       string.Format(InterpreterHelper.msgRepetLineNfe, _actualline));
      }

      // Lets 4100 be skipped: "4000" is found at index 5.
      var _previous = "4100;4000";
      if (_previous.IndexOf(ctx.Previous) < 0)
      {
        return new TransformError(ctx.ActualLine + 1,
                                       _actualline,
                                       _tag,
                                       string.Empty,
                                       InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
      }

      // Only higher codes are listed, from "4300" at index 0 to "5000" at index 15, so nothing
      // from 4000 to 4200 may follow.
      var _next = "4300;4350;4400;5000";
      if (_next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
      {
        return new TransformError(ctx.ActualLine + 1,
                                       _actualline,
                                       _tag,
                                       string.Empty,
                                       InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(_next));
      }

      return null;
    }
  }
}
