/*
 * Checks a 4300 record: ctx may count at most one, it must be preceded by 4200, 4100 or 4000, and
 * it must be followed by 4350, 4400 or 5000. Check returns null when all hold, otherwise the
 * TransformError of the first step that fails.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
  class NFe4300Interpreter : AbstractInterpreter
  {
    /// <summary>
    /// Validação
    /// </summary>
    /// <param name="engine"></param>
    /// <param name="ctx"></param>
    /// <returns></returns>
    public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
    {
      var _actualline = "4300";
      var _tag = "<ISTot>";

      // Counts of 0 or 1 pass; otherwise the repetition message is formatted with "4300".
      if (ctx.CountLine(_actualline) > 1)
      {
        return new TransformError(ctx.ActualLine + 1,
                                       _actualline,
                                       _tag,
                                       string.Empty,
                                       string.Format(InterpreterHelper.msgRepetLineNfe, _actualline));
      }

      // 4100 and 4200 are both optional; "4000" is found at index 10.
      var _previous = "4200;4100;4000";
      if (_previous.IndexOf(ctx.Previous) < 0)
      {
        return new TransformError(ctx.ActualLine + 1,
                                       _actualline,
                                       _tag,
                                       string.Empty,
                                       InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
      }

      // "4400" is found at index 5; an empty ctx.Next passes IndexOf at index 0 and is rejected by
      // IsNullOrEmpty.
      var _next = "4350;4400;5000";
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
