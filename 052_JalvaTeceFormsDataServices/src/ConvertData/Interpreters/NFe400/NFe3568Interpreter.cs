/*
 * Checks that a 3568 record follows one of 3565, 3566 or 3567 and precedes one of the listed
 * codes. It returns null when both neighbours are accepted and a TransformError for the first one
 * that is not.
 */
using System;
using JalvaTec.eForms.DataServices.Business.Entities;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
  /// <summary>
  /// Transformação em Xml Tag [gMonoRet]
  /// </summary>
  class NFe3568Interpreter : AbstractInterpreter
  {
    /// <summary>
    /// Validação
    /// </summary>
    /// <param name="engine"></param>
    /// <param name="ctx"></param>
    /// <returns></returns>
    public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
    {
      var _actualline = "3568";
      var _tag = "<gMonoRet>";

      // Any of the three may come directly before it, so 3566 and 3567 are optional; "3565" is
      // found at index 10.
      var _previous = "3567;3566;3565";
      if (_previous.IndexOf(ctx.Previous) < 0)
      {
        return new TransformError(ctx.ActualLine + 1,
                                       _actualline,
                                       _tag,
                                       string.Empty,
                                       InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
      }

      // From the 3565 to 3569 run, only 3569 is accepted next, found at index 25; an empty
      // ctx.Next is stopped by IsNullOrEmpty.
      var _next = "3495;3496;3499;3500;3520;3569;3600;3700;3710;3750;3800;3990;4000";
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
