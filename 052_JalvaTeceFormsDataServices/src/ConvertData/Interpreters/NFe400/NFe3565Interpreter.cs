using System;
using JalvaTec.eForms.DataServices.Business.Entities;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
  /// <summary>
  /// Transformação em Xml Tag [gCBSMonoAdValorem]
  /// </summary>
  class NFe3565Interpreter : AbstractInterpreter
  {
    /// <summary>
    /// Validação
    /// </summary>
    /// <param name="engine"></param>
    /// <param name="ctx"></param>
    /// <returns></returns>
    public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
    {
      // Checks where record 3565 may sit. It may follow a record from 3550–3559 or 3488.
      var _actualline = "3565";
      var _tag = "<gCBSMonoAdValorem>";

      // A match anywhere in this text passes. For example, "3488" is found at index 50.
      var _previous = "3559;3558;3557;3556;3555;3554;3553;3552;3551;3550;3488";
      if (_previous.IndexOf(ctx.Previous) < 0)
      {
        return new TransformError(ctx.ActualLine + 1,
                                       _actualline,
                                       _tag,
                                       string.Empty,
                                       InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(_previous));
      }

      // Unlike 3564, 3565 cannot be followed by 3520. It may be followed by 3566–3569, which
      // accept 3565 as their previous record.
      var _next = "3495;3496;3499;3500;3566;3567;3568;3569;3600;3700;3710;3750;3800;3990;4000";
      // IndexOf finds an empty Next at index 0, so only the IsNullOrEmpty test rejects a 3565 that
      // has no next record.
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
