using System;
using JalvaTec.eForms.DataServices.ConvertData.InterpreterEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
  /// <summary>
  /// Interpretador setado para a chave 14120
  /// </summary>
  internal class MDFe14120Interpreter : AbstractInterpreter
  {
    public MDFe14120Interpreter()
    {
    }

    public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
    {
      var key = "14120";
      string xmlStartNode = "<valePed>";

      // verifica se o pai é o correto
      var expectedParent = "14100";
      // The parent test comes first, so a misplaced 14120 is reported as missing its parent before
      // order is checked.
      if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(expectedParent))
      {
        return new TransformError(ctx.ActualLine + 1, key, xmlStartNode, "", String.Format(InterpreterHelper.msgMissingFather, expectedParent));
      }

      // verifica se a anterior é a correta
      var expectedPrevious = "14100;14110";
      // The test accepts 14100 or 14110 before 14120, while the error text appends only 14100.
      var expectedPrevious2 = "14100";
      if (expectedPrevious.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
      {
        return new TransformError(ctx.ActualLine, key, xmlStartNode, "", InterpreterHelper.msgFailedLinePrevious + expectedPrevious2);
      }

      // verifica se a próxima é a  correta
      var expectedNext = "14121";

      // 14121 is the only code accepted after 14120, so a 14120 line must be followed directly by
      // a 14121 line.
      if (expectedNext.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
      {
        return new TransformError(ctx.ActualLine + 1, key, xmlStartNode, "", InterpreterHelper.msgFailedLineNext + expectedNext);
      }

      return null;
    }
  }
}
