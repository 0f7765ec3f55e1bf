/*
 * Checks the lines around record 12000 (<ide>): 11000 must precede it and 12100 or 12200 must
 * follow. It returns a TransformError on the first mismatch and null otherwise.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.InterpreterEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
  /// <summary>
  /// Interpretador setado na chave 12000
  /// </summary>
  internal class MDFe12000Interpreter : AbstractInterpreter
  {
    public MDFe12000Interpreter()
    {
    }

    public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
    {
      var key = "12000";
      string xmlStartNode = "<ide>";

      // verifica se a anterior é a correta
      var expectedPrevious = "11000";
      if (expectedPrevious.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
      {
        return new TransformError(ctx.ActualLine, key, xmlStartNode, "", InterpreterHelper.msgFailedLinePrevious + expectedPrevious);
      }

      // verifica se a próxima é a  correta
      var expectedNext = "12100;12200";
      // The test accepts either code in expectedNext, but the error text appends only
      // expectedNext2.
      var expectedNext2 = "12100";

      // For a next line of 12200, "12100;12200".IndexOf("12200") is 6 and the check passes; for
      // 13000 it is -1 and the error is returned.
      if (expectedNext.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
      {
        return new TransformError(ctx.ActualLine + 1, key, xmlStartNode, "", InterpreterHelper.msgFailedLineNext + expectedNext2);
      }

      return null;
    }
  }
}
