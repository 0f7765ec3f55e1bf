/*
 * Checks a 4100 record. It may occur once as counted by ctx, must come directly after 4000, and
 * must be followed by one of the listed codes; Check returns null or the first TransformError met.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
  class NFe4100Interpreter : AbstractInterpreter
  {
    /// <summary>
    /// Validação
    /// </summary>
    /// <param name="engine"></param>
    /// <param name="ctx"></param>
    /// <returns></returns>
    public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
    {
      var _actualline = "4100";
      var _tag = "<ISSQNtot>";

      // A count of 2 or more gives the repetition message formatted with "4100" before the
      // neighbours are checked.
      if (ctx.CountLine(_actualline) > 1)
      {
        return new TransformError(ctx.ActualLine + 1,
                                       _actualline,
                                       _tag,
                                       string.Empty,
                                       string.Format(InterpreterHelper.msgRepetLineNfe, _actualline));
      }

      // Only "4000" or text contained in it is found; an empty ctx.Previous matches at index 0 and
      // passes.
      var _previous = "4000";
      if (_previous.IndexOf(ctx.Previous) < 0)
      {
        return new TransformError(ctx.ActualLine + 1,
                                       _actualline,
                                       _tag,
                                       string.Empty,
                                       InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
      }

      // 4000 and 4100 are absent, so the records that follow stay in ascending code order; "5000"
      // is found at index 20.
      var _next = "4200;4300;4350;4400;5000";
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
