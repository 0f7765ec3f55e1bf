/*
 * Validates record 00000 by sorting its child lines by record code and passing them to shared
 * helper checks, then testing which line follows it. The 00001 children go to
 * VerifyInvalidRepetition under the <idLote> label. Every child whose code is neither 00001 nor
 * 10000 goes to VerifyIvalidChoiceAnother, with 00001 and 10000 as the required codes. The helpers
 * run before the next-line test, so they are applied even when that test fails. Check then returns
 * a TransformError if the next line is not 00001, and null otherwise.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.InterpreterEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
  /// <summary>
  /// Interpretador setado para a chave 00000
  /// </summary>
  internal class MDFe00000Interpreter : AbstractInterpreter
  {
    public MDFe00000Interpreter()
    {
    }

    public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
    {
      var key = "00000";
      string xmlStartNode = "<enviMDFe>";

      var parent = (InterpreterParentNodeLine)ctx.NodeCheck;

      List<InterpreterNodeLine> regList00001 = new List<InterpreterNodeLine>();
      List<InterpreterNodeLine> regList10000 = new List<InterpreterNodeLine>();
      List<InterpreterNodeLine> regListOutros = new List<InterpreterNodeLine>();

      foreach (var subparents in parent.Children)
      {
        switch (subparents.LineNumber)
        {
          // C# reads 00001 as the integer 1; the leading zeros are only layout.
          case 00001:
            regList00001.Add(subparents);
            break;

          case 10000:
            regList10000.Add(subparents);
            break;

          default:
            regListOutros.Add(subparents);
            break;
        }
      }

      List<string> invalidSequenceNodesName1 = new List<string>();
      List<List<InterpreterNodeLine>> invalidSequenceNodes1 = new List<List<InterpreterNodeLine>>();
      InterpreterHelper.VerifyInvalidRepetition(ctx, regList00001, "<idLote>");
      invalidSequenceNodes1.Add(regListOutros);
      invalidSequenceNodesName1.Add(""); // no message for this option

      var requiredNodes1 = "00001;10000";

      InterpreterHelper.VerifyIvalidChoiceAnother(ctx, parent, invalidSequenceNodes1, invalidSequenceNodesName1, requiredNodes1);

      // verifica se a próxima é a  correta 
      var expectedNext = "00001";

      if (expectedNext.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
      {
        return new TransformError(ctx.ActualLine + 1, key, xmlStartNode, "", InterpreterHelper.msgFailedLineNext + expectedNext);
      }

      return null;
    }


  }
}
