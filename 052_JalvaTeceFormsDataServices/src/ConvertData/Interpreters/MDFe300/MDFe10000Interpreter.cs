using System;
using JalvaTec.eForms.DataServices.ConvertData.InterpreterEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
  /// <summary>
  /// Interpretador setado para a chave 10000
  /// </summary>
  internal class MDFe10000Interpreter : AbstractInterpreter
  {
    /// <summary>
    /// Copied into the engine-wide current document number on every Check call. When not set, it is
    /// the empty string.
    /// </summary>
    public string DocumentNumber = String.Empty;

    public MDFe10000Interpreter()
    {
    }

    /// <summary>
    /// Validates record 10000 (&lt;MDFe&gt;): preceded by 00001 and followed by 11000.
    /// </summary>
    public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
    {
      //define o número do documento corrente
      AbstractTransformToXmlEngine.CurrentDocumentNumber = DocumentNumber;

      var key = "10000";
      string xmlStartNode = "<MDFe>";

      // verifica se a anterior é a correta
      var expectedPrevious = "00001";
      // The predecessor rule applies only when the current line is 2.
      if (expectedPrevious.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
      {
        return new TransformError(ctx.ActualLine, key, xmlStartNode, "", InterpreterHelper.msgFailedLinePrevious + expectedPrevious);
      }

      // verifica se a próxima é a  correta
      var expectedNext = "11000";

      // The error is reported at the next line, because that is where 11000 was expected.
      if (expectedNext.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
      {
        return new TransformError(ctx.ActualLine + 1, key, xmlStartNode, "", InterpreterHelper.msgFailedLineNext + expectedNext);
      }

      return null;
    }


  }
}
