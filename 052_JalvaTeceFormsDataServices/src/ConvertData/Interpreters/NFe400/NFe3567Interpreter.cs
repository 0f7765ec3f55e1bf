/*
 * Checks that a 3567 record follows a 3566 or 3565 record and precedes one of the listed codes.
 * Check returns null when both hold; otherwise it returns a TransformError for whichever neighbour
 * check fails first, testing previous before next.
 */
using System;
using JalvaTec.eForms.DataServices.Business.Entities;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
  /// <summary>
  /// Transformação em Xml Tag [gMonoReten]
  /// </summary>
  class NFe3567Interpreter : AbstractInterpreter
  {
    /// <summary>
    /// Validação
    /// </summary>
    /// <param name="engine"></param>
    /// <param name="ctx"></param>
    /// <returns></returns>
    public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
    {
      var _actualline = "3567";
      var _tag = "<gMonoReten>";

      // Lets 3566 be skipped: "3565" is found at index 5 and "3566" at index 0.
      var _previous = "3566;3565";
      if (_previous.IndexOf(ctx.Previous) < 0)
      {
        return new TransformError(ctx.ActualLine + 1,
                                       _actualline,
                                       _tag,
                                       string.Empty,
                                       InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
      }

      // None of 3565, 3566 or 3567 is listed, so none of them may follow; "3568" is found at index
      // 25.
      var _next = "3495;3496;3499;3500;3520;3568;3569;3600;3700;3710;3750;3800;3990;4000";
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
