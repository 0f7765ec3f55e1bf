/*
 * Checks the lines around record 11000 (<infMDFe>): the previous line must be 10000 and the next
 * 12000. The first failure becomes a TransformError, while null means both fit.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.InterpreterEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
  /// <summary>
  /// Interpretador setado na chave 11000
  /// </summary>
  internal class MDFe11000Interpreter : AbstractInterpreter
  {
    public MDFe11000Interpreter()
    {
    }

    public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
    {
      var key = "11000";
      string xmlStartNode = "<infMDFe>";

      // verifica se a anterior é a correta
      var expectedPrevious = "10000";
      // The previous-line rule is enforced only when ActualLine equals 2; on other lines the
      // predecessor is not checked.
      if (expectedPrevious.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
      {
        return new TransformError(ctx.ActualLine, key, xmlStartNode, "", InterpreterHelper.msgFailedLinePrevious + expectedPrevious);
      }

      // verifica se a próxima é a  correta
      var expectedNext = "12000";

      // A next-line failure is reported at ActualLine + 1, the line that broke the order.
      if (expectedNext.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
      {
        return new TransformError(ctx.ActualLine + 1, key, xmlStartNode, "", InterpreterHelper.msgFailedLineNext + expectedNext);
      }

      return null;
    }
  }
}
