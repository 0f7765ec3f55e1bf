/*
 * Checks where a 3564 record may stand among its neighbours. Check returns null when ctx shows an
 * accepted previous code and an accepted next code; otherwise it returns a TransformError for the
 * first check that fails.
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
  class NFe3564Interpreter : AbstractInterpreter
  {
    /// <summary>
    /// Validação
    /// </summary>
    /// <param name="engine"></param>
    /// <param name="ctx"></param>
    /// <returns></returns>
    public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
    {
      var _actualline = "3564";
      var _tag = "<gpBioDiferenca>";

      // Matching is a substring search in this semicolon-separated text, so "3561" passes at index
      // 10; an empty ctx.Previous is found at index 0 and passes too.
      var _previous = "3563;3562;3561;3560";
      if (_previous.IndexOf(ctx.Previous) < 0)
      {
        // The message joins the helper's failure prefix with text that
        // InterpreterHelper.GetFirstFourFields derives from the allowed list, so editing the list
        // also changes the message.
        return new TransformError(ctx.ActualLine + 1,
                                       _actualline,
                                       _tag,
                                       string.Empty,
                                       InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
      }

      var _next = "3495;3496;3499;3500;3520;3600;3700;3710;3750;3800;3990;4000";
      // IndexOf runs before IsNullOrEmpty, so an empty ctx.Next passes the search at index 0 and
      // is rejected only by the second test.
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
