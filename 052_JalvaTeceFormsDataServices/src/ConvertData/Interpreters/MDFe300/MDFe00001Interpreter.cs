/*
 * Checks the lines around record 00001 (<idLote>): the previous line must be 00000 and the next
 * must be 10000. The first failure returns a TransformError, and null means both hold.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.InterpreterEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
  /// <summary>
  /// Interpretador setado para a chave 00001
  /// </summary>
  internal class MDFe00001Interpreter : AbstractInterpreter
  {
    public MDFe00001Interpreter()
    {
    }

    public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
    {

      // Here key is the expected previous code, and the previous-line test applies only when
      // ActualLine is 1.
      var key = "00000";

      // verifica se a anterior é a correta
      if (key.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 1)
      {
        return new TransformError(ctx.ActualLine, "00001", "<idLote>", "", InterpreterHelper.msgFailedLinePrevious + key);
      }

      // verifica se a próxima é a  correta
      var expectedNext = "10000";

      if (expectedNext.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
      {
        return new TransformError(ctx.ActualLine + 1, "00001", "<idLote>", "", InterpreterHelper.msgFailedLineNext + expectedNext);
      }

      return null;
    }


  }
}
