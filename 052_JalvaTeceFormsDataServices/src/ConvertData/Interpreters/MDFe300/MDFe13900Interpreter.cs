/*
 * Validates record 13900 (<infModal>) and its children. Children coded 14000, 15000, 16000 and
 * 17000 are gathered into one list per code, and each list goes to VerifyInvalidRepetition with
 * its tag. The four lists and their tags then go to VerifyIvalidChoice, with all four codes as
 * required. After those helper calls, the previous line must be 13100 and the next must be one of
 * the four codes. The first mismatch returns a TransformError, and null means both fit.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.InterpreterEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
  /// <summary>
  /// Interpretador setado para a chave 13900
  /// </summary>
  internal class MDFe13900Interpreter : AbstractInterpreter
  {
    public MDFe13900Interpreter()
    {
    }

    public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
    {
      var key = "13900";
      string xmlStartNode = "<infModal>";

      // The cast throws InvalidCastException unless the node under check is a parent line with
      // children.
      var parent = (InterpreterParentNodeLine)ctx.NodeCheck;

      List<InterpreterNodeLine> regList14000 = new List<InterpreterNodeLine>();
      List<InterpreterNodeLine> regList15000 = new List<InterpreterNodeLine>();
      List<InterpreterNodeLine> regList16000 = new List<InterpreterNodeLine>();
      List<InterpreterNodeLine> regList17000 = new List<InterpreterNodeLine>();

      foreach (var subparents in parent.Children)
      {
        // The switch has no default, so children with any other code are left out of every list.
        switch (subparents.LineNumber)
        {
          case 14000:
            regList14000.Add(subparents);
            break;

          case 15000:
            regList15000.Add(subparents);
            break;

          case 16000:
            regList16000.Add(subparents);
            break;

          case 17000:
            regList17000.Add(subparents);
            break;
        }
      }


      var invalidSequenceNodesName = new List<string>();
      var invalidSequenceNodes = new List<List<InterpreterNodeLine>>();

      InterpreterHelper.VerifyInvalidRepetition(ctx, regList14000, "<rodo>");
      InterpreterHelper.VerifyInvalidRepetition(ctx, regList15000, "<aereo>");
      InterpreterHelper.VerifyInvalidRepetition(ctx, regList16000, "<aquav>");
      InterpreterHelper.VerifyInvalidRepetition(ctx, regList17000, "<ferrov>");

      //opcoes 
      invalidSequenceNodes.Add(regList14000);
      invalidSequenceNodes.Add(regList15000);
      invalidSequenceNodes.Add(regList16000);
      invalidSequenceNodes.Add(regList17000);

      //labels
      invalidSequenceNodesName.Add("<rodo>");
      invalidSequenceNodesName.Add("<aereo>");
      invalidSequenceNodesName.Add("<aquav>");
      invalidSequenceNodesName.Add("<ferrov>");

      //requisitados
      var requiredNodes = "14000;15000;16000;17000";

      // invalidSequenceNodes and invalidSequenceNodesName are parallel lists: index 0 pairs
      // regList14000 with "<rodo>", and so on. A new option must go into both at the same position
      // and into requiredNodes.
      InterpreterHelper.VerifyIvalidChoice(ctx, parent, invalidSequenceNodes, invalidSequenceNodesName, requiredNodes);

      // verifica se a anterior é a correta
      var expectedPrevious = "13100";
      // This previous-line test has no ActualLine condition, unlike the other checks here, and its
      // error is reported at ActualLine + 1.
      if (expectedPrevious.IndexOf(ctx.Previous) < 0)
      {
        return new TransformError(ctx.ActualLine + 1, key, xmlStartNode, "", InterpreterHelper.msgFailedLinePrevious + expectedPrevious);
      }

      // verifica se a próxima é a  correta
      var expectedNext = "14000;15000;16000;17000";

      if (expectedNext.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
      {
        return new TransformError(ctx.ActualLine + 1, key, xmlStartNode, "", InterpreterHelper.msgFailedLineNext + expectedNext);
      }

      return null;
    }
  }
}
