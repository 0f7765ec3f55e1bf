/*
 * Checks that a 3566 record comes right after a 3565 record and before one of the listed codes. It
 * returns null on success, or a TransformError for the first broken rule, built from the code, the
 * tag text and a message.
 */
using System;
using JalvaTec.eForms.DataServices.Business.Entities;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
  /// <summary>
  /// Transformação em Xml Tag [gMonoPadrao]
  /// </summary>
  class NFe3566Interpreter : AbstractInterpreter
  {
    /// <summary>
    /// Validação
    /// </summary>
    /// <param name="engine"></param>
    /// <param name="ctx"></param>
    /// <returns></returns>
    public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
    {
      var _actualline = "3566";
      var _tag = "<gMonoPadrao>";

      // With a single entry, only "3565" or text contained in it is found; an empty ctx.Previous
      // matches at index 0 and passes.
      var _previous = "3565";
      if (_previous.IndexOf(ctx.Previous) < 0)
      {
        return new TransformError(ctx.ActualLine + 1,
                                       _actualline,
                                       _tag,
                                       string.Empty,
                                       InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
      }

      var _next = "3495;3496;3499;3500;3520;3567;3568;3569;3600;3700;3710;3750;3800;3990;4000";
      // A next code of "3520" is found at index 20; 3565 and 3566 are absent, so neither may
      // follow a 3566 record.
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
