using System;
using JalvaTec.eForms.DataServices.ConvertData.InterpreterEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
  /// <summary>
  /// Interpretador setado para a chave 13100
  /// </summary>
  internal class MDFe13100Interpreter : AbstractInterpreter
  {
    public MDFe13100Interpreter()
    {
    }

    public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
    {
      var key = "13100";
      string xmlStartNode = "<enderEmit>";

      // verifica se o pai é o correto
      var expectedParent = "13000";
      // Parent is null for a node outside any group, and that is reported the same way as a parent
      // with a code other than 13000.
      if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(expectedParent))
      {
        return new TransformError(ctx.ActualLine + 1, key, xmlStartNode, "", String.Format(InterpreterHelper.msgMissingFather, expectedParent));
      }

      // verifica se a anterior é a correta
      var expectedPrevious = "13000";
      if (expectedPrevious.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
      {
        return new TransformError(ctx.ActualLine, key, xmlStartNode, "", InterpreterHelper.msgFailedLinePrevious + expectedPrevious);
      }

      // verifica se a próxima é a  correta
      var expectedNext = "13900";

      // 13100 is not in its own next list, so two 13100 lines in a row fail here.
      if (expectedNext.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
      {
        return new TransformError(ctx.ActualLine + 1, key, xmlStartNode, "", InterpreterHelper.msgFailedLineNext + expectedNext);
      }

      return null;
    }
  }
}
