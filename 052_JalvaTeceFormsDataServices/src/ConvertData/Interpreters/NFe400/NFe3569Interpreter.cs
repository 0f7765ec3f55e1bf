/*
 * Checks that a 3569 record follows one of 3565 to 3568 and precedes one of the listed codes.
 * Check returns null when both hold; otherwise it returns a TransformError naming record 3569 and
 * the tag text for the first failed check.
 */
using System;
using JalvaTec.eForms.DataServices.Business.Entities;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
  /// <summary>
  /// Transformação em Xml Tag [gpBioDiferenca]
  /// </summary>
  class NFe3569Interpreter : AbstractInterpreter
  {
    /// <summary>
    /// Validação
    /// </summary>
    /// <param name="engine"></param>
    /// <param name="ctx"></param>
    /// <returns></returns>
    public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
    {
      var _actualline = "3569";
      var _tag = "<gpBioDiferenca>";

      // "3565" is found at index 15, so 3566 to 3568 may all be absent.
      var _previous = "3568;3567;3566;3565";
      if (_previous.IndexOf(ctx.Previous) < 0)
      {
        return new TransformError(ctx.ActualLine + 1,
                                       _actualline,
                                       _tag,
                                       string.Empty,
                                       InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
      }

      // None of 3565 to 3569 is listed, so 3569 closes that run; this text matches the next list
      // in the 3564 check.
      var _next = "3495;3496;3499;3500;3520;3600;3700;3710;3750;3800;3990;4000";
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
