using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe11000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            //Variáveis
            string currentLine = "11000";
            string NameTag = "<infCte>";
            InterpreterParentNodeLine NodeCheck = (InterpreterParentNodeLine)ctx.NodeCheck;

            //Informando os filhos que são iguais
            var NodeInfCTeNorm = new List<InterpreterNodeLine>(); // 15000
            var NodeInfCteAnuEnt = new List<InterpreterNodeLine>();
            foreach (var child in NodeCheck.Children)
            {
                // Children with any other line number are ignored by this grouping.
                switch (((InterpreterNodeLine)child).LineNumber)
                {
                    case 15000:
                        NodeInfCTeNorm.Add((InterpreterNodeLine)child);
                        break;
                    case 25000:
                        NodeInfCteAnuEnt.Add((InterpreterNodeLine)child);
                        break;
                }
            }

            // Verifica quando o nó se repete
            var MessageIvalidRepetition = new List<string>();
            var ListNodes = new List<List<InterpreterNodeLine>>();
            InterpreterHelper.VerifyInvalidRepetition(ctx, NodeInfCTeNorm, "<infCTeNorm>"); //15000
            InterpreterHelper.VerifyInvalidRepetition(ctx, NodeInfCteAnuEnt, "<infCTeAnuEnt>"); //25000

            //Lista de nós
            ListNodes.Add(NodeInfCTeNorm);
            // Groups and their tags are added in the same order, so index 0 pairs the 15000 group
            // with <infCTeNorm> and index 1 pairs the 25000 group with <infCTeAnuEnt>.
            ListNodes.Add(NodeInfCteAnuEnt);

            MessageIvalidRepetition.Add("<infCTeNorm>");
            MessageIvalidRepetition.Add("<infCTeAnuEnt>");

            // Escolha entre infCTeNorm ou infCTeAnuEnt
            string MessageNValidChoices =
                 "15000" + ";" +
                 "23000" + ";" +
                 "25000";

            InterpreterHelper.VerifyIvalidChoice(ctx, NodeCheck, ListNodes, MessageIvalidRepetition, MessageNValidChoices);

            // Regra TAF Linha anterior é valida.
            string nTag = "10000";
            // All errors here point at ActualLine + 1. For example, Previous "10000" is found at
            // index 0 and passes, while "11000" gives -1 and fails. The count rule that follows
            // fails when CountLine reports more than one 11000 line.
            if (nTag.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, currentLine, NameTag, "", InterpreterHelper.msgFailedLinePrevious + nTag);

            //Regra TAF Até N ocorrências
            if (ctx.CountLine(currentLine) > 1)
                return new TransformError(ctx.ActualLine + 1, currentLine, NameTag, "", string.Format(InterpreterHelper.msgRepetLineCte, currentLine));

                // Regra TAF Linha posterior inválida
                nTag = "11100";
                if (nTag.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                    return new TransformError(ctx.ActualLine + 1, currentLine, NameTag, "", InterpreterHelper.msgFailedLineNext + nTag);

            return null;
        }
    }
}
