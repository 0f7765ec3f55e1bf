/*
 * Checks record 14130 (<infContratante>): its tree parent must be 14100, the previous line one of
 * 14100, 14110, 14121 or 14130, and the next one of 14130, 14131, 14140 or 14200. The first
 * failure returns a TransformError, and null means all passed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.InterpreterEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
  /// <summary>
  /// Interpretador setado para a chave 14130
  /// </summary>
  internal class MDFe14130Interpreter : AbstractInterpreter
  {
    public MDFe14130Interpreter()
    {
    }

    public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
    {
      var key = "14130";
      string xmlStartNode = "<infContratante>";

      // verifica se o pai é o correto
      var expectedParent = "14100";
      if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(expectedParent))
      {
        return new TransformError(ctx.ActualLine + 1, key, xmlStartNode, "", String.Format(InterpreterHelper.msgMissingFather, expectedParent));
      }

      // verifica se a anterior é a correta
      var expectedPrevious = "14100;14110;14121;14130";
      // The previous-line test accepts four codes and runs only when ActualLine is 2; its error
      // text appends only 14100.
      var expectedPrevious2 = "14100";
      if (expectedPrevious.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
      {
        return new TransformError(ctx.ActualLine, key, xmlStartNode, "", InterpreterHelper.msgFailedLinePrevious + expectedPrevious2);
      }

      // verifica se a próxima é a  correta
      var expectedNext = "14130;14131;14140;14200";
      var expectedNext2 = "14200";

      // Example: a next line of 14131 sits at index 6 of "14130;14131;14140;14200" and passes; a
      // next line of 14122 returns -1 and fails.
      if (expectedNext.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
      {
        return new TransformError(ctx.ActualLine + 1, key, xmlStartNode, "", InterpreterHelper.msgFailedLineNext + expectedNext2);
      }

      return null;
    }
  }
}
