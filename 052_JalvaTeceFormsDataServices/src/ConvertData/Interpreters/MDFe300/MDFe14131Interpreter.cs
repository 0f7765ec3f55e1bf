/*
 * Checks record 14131 (<infContrato>): its tree parent must be 14130, the previous line one of
 * 14100, 14110, 14121 or 14130, and the next one of 14130, 14140 or 14200. The first failure gives
 * a TransformError, and null means all hold.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.InterpreterEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
  /// <summary>
  /// Interpretador setado para a chave 14131
  /// </summary>
  internal class MDFe14131Interpreter : AbstractInterpreter
  {
    public MDFe14131Interpreter()
    {
    }

    public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
    {
      var key = "14131";
      string xmlStartNode = "<infContrato>";

      // verifica se o pai é o correto
      var expectedParent = "14130";
      // Unlike 14130, whose parent is 14100, this record must sit under a 14130 node.
      if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(expectedParent))
      {
        return new TransformError(ctx.ActualLine + 1, key, xmlStartNode, "", String.Format(InterpreterHelper.msgMissingFather, expectedParent));
      }

      // verifica se a anterior é a correta
      var expectedPrevious = "14100;14110;14121;14130";
      var expectedPrevious2 = "14100";
      if (expectedPrevious.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
      {
        return new TransformError(ctx.ActualLine, key, xmlStartNode, "", InterpreterHelper.msgFailedLinePrevious + expectedPrevious2);
      }

      // verifica se a próxima é a  correta
      var expectedNext = "14130;14140;14200";
      // 14131 is not in its own next list, so it cannot repeat. The error text lists 14130 and
      // 14200 but not 14140.
      var expectedNext2 = "14130;14200";

      if (expectedNext.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
      {
        return new TransformError(ctx.ActualLine + 1, key, xmlStartNode, "", InterpreterHelper.msgFailedLineNext + expectedNext2);
      }

      return null;
    }
  }
}
