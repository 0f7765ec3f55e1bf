using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe11100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            //Variáveis
            string currentLine = "11100";
            string NameTag = "<ide>";
            InterpreterParentNodeLine NodeCheck = (InterpreterParentNodeLine)ctx.NodeCheck;

            //Informando os filhos que são iguais
            var NodeToma3 = new List<InterpreterNodeLine>(); // 11110
            var NodeToma4 = new List<InterpreterNodeLine>();
            // Other child line numbers fall through the switch and are not grouped.
            foreach (var child in NodeCheck.Children)
            {
                switch (((InterpreterNodeLine)child).LineNumber)
                {
                    case 11110:
                        NodeToma3.Add((InterpreterNodeLine)child);
                        break;
                    case 11120:
                        NodeToma4.Add((InterpreterNodeLine)child);
                        break;
                }
            }

            // Verifica quando o nó se repete
            var MessageIvalidRepetition = new List<string>();
            var ListNodes = new List<List<InterpreterNodeLine>>();
            InterpreterHelper.VerifyInvalidRepetition(ctx, NodeToma3, "<toma3>"); //11110
            InterpreterHelper.VerifyInvalidRepetition(ctx, NodeToma4, "<toma4>"); //11120

            //Lista de nós
            ListNodes.Add(NodeToma3);
            ListNodes.Add(NodeToma4);

            MessageIvalidRepetition.Add("<toma3>");
            MessageIvalidRepetition.Add("<toma4>");

            // Escolha entre toma3 ou toma4
            string MessageNValidChoices =
                 "11110" + ";" +
                 "11120";

            InterpreterHelper.VerifyIvalidChoice(ctx, NodeCheck, ListNodes, MessageIvalidRepetition, MessageNValidChoices);

            // Regra TAF Linha anterior é valida.
            string nTag = "11000";
            // This previous-line test has no empty check, so an empty Previous gives index 0 and
            // passes.
            if (nTag.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, currentLine, NameTag, "", InterpreterHelper.msgFailedLinePrevious + nTag);

            // Regra TAF Linha posterior inválida
            nTag = 
                 "11110"+";" + "11120" + ";" + "11200";
                // Next "11200" is found at index 12 of "11110;11120;11200" and passes. Next
                // "11300" gives -1 and fails.
                if (nTag.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                    return new TransformError(ctx.ActualLine + 1, currentLine, NameTag, "", InterpreterHelper.msgFailedLineNext + nTag);
            
            return null;
        }
    }
}
