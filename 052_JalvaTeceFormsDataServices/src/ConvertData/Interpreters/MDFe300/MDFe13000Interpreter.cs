/*
 * Checks the lines around record 13000 (<emit>): the previous line must be 12100 or 12200 and the
 * next must be 13100. A mismatch returns a TransformError, and a match on both returns null.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.InterpreterEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
  /// <summary>
  /// Interpretador setado para a chave 13000
  /// </summary>
  internal class MDFe13000Interpreter : AbstractInterpreter
  {
    public MDFe13000Interpreter()
    {
    }

    public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
    {
      var key = "13000";
      string xmlStartNode = "<emit>";

      // verifica se a anterior é a correta
      var expectedPrevious = "12100;12200";
      // Both 12100 and 12200 pass the test, but the error text appends only expectedPrevious2.
      var expectedPrevious2 = "12100";
      // As in the neighbouring interpreters, the previous-line check only fires when ActualLine is
      // 2.
      if (expectedPrevious.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
      {
        return new TransformError(ctx.ActualLine, key, xmlStartNode, "", InterpreterHelper.msgFailedLinePrevious + expectedPrevious2);
      }

      // verifica se a próxima é a  correta
      var expectedNext = "13100";

      // 13100 is the only code accepted after 13000.
      if (expectedNext.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
      {
        return new TransformError(ctx.ActualLine + 1, key, xmlStartNode, "", InterpreterHelper.msgFailedLineNext + expectedNext);
      }

      return null;
    }
  }
}
