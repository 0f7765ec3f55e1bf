using System;
using JalvaTec.eForms.DataServices.ConvertData.InterpreterEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
  /// <summary>
  /// Interpretador setado para a chave 14122
  /// </summary>
  internal class MDFe14122Interpreter : AbstractInterpreter
  {
    public MDFe14122Interpreter()
    {
    }

    public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
    {
      var key = "14122";
      string xmlStartNode = "<ValePed>";

      // verifica se o pai é o correto
      var expectedParent = "14120";
      // 14122 shares the parent code 14120 with 14121, and its previous line must be a 14121.
      if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(expectedParent))
      {
        return new TransformError(ctx.ActualLine + 1, key, xmlStartNode, "", String.Format(InterpreterHelper.msgMissingFather, expectedParent));
      }

      // verifica se a anterior é a correta
      var expectedPrevious = "14121";
      var expectedPrevious2 = "14121";
      if (expectedPrevious.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
      {
        return new TransformError(ctx.ActualLine, key, xmlStartNode, "", InterpreterHelper.msgFailedLinePrevious + expectedPrevious2);
      }

      // verifica se a próxima é a  correta
      var expectedNext = "14130;14200";
      // 14122 is not in its own next list, so two 14122 lines in a row fail. The error text
      // appends only 14200, though 14130 also passes.
      var expectedNext2 = "14200";

      if (expectedNext.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
      {
        return new TransformError(ctx.ActualLine + 1, key, xmlStartNode, "", InterpreterHelper.msgFailedLineNext + expectedNext2);
      }

      return null;
    }
  }
}
