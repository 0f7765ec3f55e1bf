/*
 * Checks a 4350 record: ctx may count at most one, it must be preceded by a listed code from 4000
 * to 4300, and it must be followed by 4360, 4380, 4390, 4395, 4397, 4400 or 5000. It returns null
 * or the first TransformError met.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
  class NFe4350Interpreter : AbstractInterpreter
  {
    /// <summary>
    /// Validação
    /// </summary>
    /// <param name="engine"></param>
    /// <param name="ctx"></param>
    /// <returns></returns>
    public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
    {
      var _actualline = "4350";
      var _tag = "<IBSCBSTot>";

      // A second 4350 fails here, before its neighbours are checked.
      if (ctx.CountLine(_actualline) > 1)
      {
        return new TransformError(ctx.ActualLine + 1,
                                       _actualline,
                                       _tag,
                                       string.Empty,
                                       string.Format(InterpreterHelper.msgRepetLineNfe, _actualline));
      }

      // Any of 4100, 4200 and 4300 may be skipped; "4000" is found at index 15.
      var _previous = "4300;4200;4100;4000";
      if (_previous.IndexOf(ctx.Previous) < 0)
      {
        return new TransformError(ctx.ActualLine + 1,
                                       _actualline,
                                       _tag,
                                       string.Empty,
                                       InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
      }

      // The 4360 check accepts only 4350 as its predecessor, which pairs with this list; "4360"
      // matches at index 0 and "5000" at index 30.
      var _next = "4360;4380;4390;4395;4397;4400;5000";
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
