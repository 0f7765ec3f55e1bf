using System;
using JalvaTec.eForms.DataServices.ConvertData.InterpreterEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
  /// <summary>
  /// Interpretador setado para a chave 14142
  /// </summary>
  internal class MDFe14142Interpreter : AbstractInterpreter
  {
    public MDFe14142Interpreter()
    {
    }

    public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
    {
      var key = "14142";
      string xmlStartNode = "<infPrazo>";

      // verifica se o pai é o correto
      var expectedParent = "14140";
      // A null Parent, or one coded other than 14140, yields the missing-parent error built from
      // msgMissingFather with 14140.
      if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(expectedParent))
      {
        return new TransformError(ctx.ActualLine + 1, key, xmlStartNode, "", String.Format(InterpreterHelper.msgMissingFather, expectedParent));
      }

      // verifica se a anterior é a correta
      var expectedPrevious = "14141;14142";
      var expectedPrevious2 = "14141";
      if (expectedPrevious.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
      {
        return new TransformError(ctx.ActualLine, key, xmlStartNode, "", InterpreterHelper.msgFailedLinePrevious + expectedPrevious2);
      }

      // verifica se a próxima é a  correta
      var expectedNext = "14142;14143;14144;14145";
      // 14141 is absent from this list, so once a 14142 line appears no 14141 may follow. Here the
      // error text matches the accepted list.
      var expectedNext2 = "14142;14143;14144;14145";

      if (expectedNext.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
      {
        return new TransformError(ctx.ActualLine + 1, key, xmlStartNode, "", InterpreterHelper.msgFailedLineNext + expectedNext2);
      }

      return null;
    }
  }
}
