/*
 * Validates the root record coded 00000, which becomes <enviCTe>. Check sorts the parsed child
 * lines by line number and hands the groups to the shared InterpreterHelper checks. It then
 * confirms that the following line is 00001, returning a TransformError for that rule or null when
 * the record is accepted.
 */
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe00000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            //Variáveis
            string currentLine = "00000";
            string NameTag = "<enviCTe>";
            InterpreterParentNodeLine NodeCheck = (InterpreterParentNodeLine)ctx.NodeCheck;

            //Informando os filhos que são iguais
            var NodeLote = new List<InterpreterNodeLine>(); // 00001
            var NodeCTe = new List<InterpreterNodeLine>();
            var NodeChoice = new List<InterpreterNodeLine>(); // Filhos do escolha
            foreach (var child in NodeCheck.Children)
            {
                // Line number 1 is the 00001 batch-id line. Every number other than 1 and 10000
                // falls into the choice group.
                switch (((InterpreterNodeLine)child).LineNumber)
                {
                    case 1:
                        NodeLote.Add((InterpreterNodeLine)child);
                        break;
                    case 10000:
                        NodeCTe.Add((InterpreterNodeLine)child);
                        break;
                    default:
                        NodeChoice.Add((InterpreterNodeLine)child);
                        break;
                }
            }


            // Verifica quando o nó se repete
            var MessageIvalidRepetition = new List<string>();
            var ListNodes = new List<List<InterpreterNodeLine>>();
            // Only the batch-id group is checked for repetition, under the tag <idLote>.
            InterpreterHelper.VerifyInvalidRepetition(ctx, NodeLote, "<idLote>");
            
            //Lista de filhos do escolha
            ListNodes.Add(NodeChoice);
            // ListNodes and MessageIvalidRepetition are filled in the same order, one message per
            // group. The choice group gets an empty message.
            MessageIvalidRepetition.Add("");
                       
            // Escolha entre idLote ou CTe
            string MessageNValidChoices = "00001" + ";" + "10000";
            InterpreterHelper.VerifyIvalidChoiceAnother(ctx, NodeCheck, ListNodes, MessageIvalidRepetition, MessageNValidChoices);

            // Regra TAF Linha posterior inválida
            string NameTagNext = "00001";
            // The test is substring containment. Next "00001" is found at index 0 and passes,
            // while "10000" gives -1 and fails. An empty Next would also give index 0, so
            // IsNullOrEmpty is what rejects it. The error points at ActualLine + 1.
            if (NameTagNext.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, currentLine, NameTag, "", InterpreterHelper.msgFailedLineNext + NameTagNext);

            return null;
        }
    }
}
