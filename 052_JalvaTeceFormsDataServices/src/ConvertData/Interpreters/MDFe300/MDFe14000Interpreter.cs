using System;
using JalvaTec.eForms.DataServices.ConvertData.InterpreterEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
  /// <summary>
  /// Interpretador setado na chave 14000
  /// </summary>
  internal class MDFe14000Interpreter : AbstractInterpreter
  {
    public MDFe14000Interpreter()
    {
    }

    public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
    {
      var key = "14000";
      string xmlStartNode = "<rodo>";

      // verifica se o pai é o correto
      var expectedParent = "13900";
      // Convert.ToInt32 parses "13900" on each call. Because || short-circuits, a null Parent
      // fails the test before LineNumber is read.
      if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(expectedParent))
      {
        return new TransformError(ctx.ActualLine + 1, key, xmlStartNode, "", String.Format(InterpreterHelper.msgMissingFather, expectedParent));
      }

      // verifica se a anterior é a correta
      var expectedPrevious = "13900";
      if (expectedPrevious.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
      {
        return new TransformError(ctx.ActualLine, key, xmlStartNode, "", InterpreterHelper.msgFailedLinePrevious + expectedPrevious);
      }

      // verifica se a próxima é a  correta
      var expectedNext = "14100;14200;14300;14400";
      // All four codes in expectedNext pass the next-line test, but the error text appends only
      // expectedNext2, 14100.
      var expectedNext2 = "14100";

      if (expectedNext.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
      {
        return new TransformError(ctx.ActualLine + 1, key, xmlStartNode, "", InterpreterHelper.msgFailedLineNext + expectedNext2);
      }

      return null;
    }
  }
}
