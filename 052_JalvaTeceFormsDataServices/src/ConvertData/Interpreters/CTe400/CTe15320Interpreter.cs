using System;
using System.Collections.Generic;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    /// <summary>
    /// Classe para o CT-e
    /// </summary>    
    /// <created>20.11.2017</created>
    /// <changed>23.11.2017</changed>
    internal class CTe15320Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Método para validar a sequência
        /// </summary>
        /// <param name="engine">Engine de processamento</param>
        /// <param name="ctx">Contexto do arquivo</param>
        /// <returns>Retorna o erro encontrado ou null</returns>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {        
            // Record 15320 maps to <idDocAnt>. Its children, 15321 and 15322, are alternative
            // forms.
            string line = "15320";
            string tag = "<idDocAnt>";

            // Retorna os nós pais
            var lineFather = (InterpreterParentNodeLine)ctx.NodeCheck;

            // Linhas opcionais
            var nodeDocAntPaps = new List<InterpreterNodeLine>();
            // Children of this node are split by record type: paper lines 15321 and electronic
            // lines 15322. Other child types are ignored.
            var nodeDocAntEles = new List<InterpreterNodeLine>();
             
            // The cast to InterpreterParentNodeLine requires this node to carry a child list.
            foreach(InterpreterNodeLine child in lineFather.Children)
            {                    
                switch(child.LineNumber)
                {
                    case 15321:
                        nodeDocAntPaps.Add(child);
                        break;
                    case 15322:
                        nodeDocAntEles.Add(child);
                        break;
                }
            }

            // Lista de grupos opcionais
            var tagChoices = new List<string>();
            // Index i of nodesList pairs with index i of tagChoices, so both must be added in the
            // same order.
            var nodesList = new List<List<InterpreterNodeLine>>();

            // Adiciona por ordem no xml
            nodesList.Add(nodeDocAntPaps);
            // Paper first, then electronic. This follows the order the tags take in the XML.
            nodesList.Add(nodeDocAntEles);

            // Adiciona por ordem o nome do pai das opções
            tagChoices.Add("<idDocAntPap>");
            tagChoices.Add("<idDocAntEle>");

            // Checa se algumas das escolhas no qual só pode ter um node
            var linesAll = "15321;15322";
            // This checks that only one of the two alternatives is used. Its result is not
            // returned, so it runs before the parent, previous and next checks and apart from
            // them.
            InterpreterHelper.VerifyIvalidChoice(ctx, lineFather, nodesList, tagChoices, linesAll);

            var nodeFather = "15310";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(nodeFather))
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", string.Format(InterpreterHelper.msgMissingFather, nodeFather));
            }
            var linePrevious = "15310;15321;15322";
            // Previous may be the issuer, or identifier lines of an earlier group under the same
            // issuer.
            var lineAnterior = "15310";
            if (linePrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + lineAnterior);
            }

            var lineNext = "15321;15322";
            // A group needs at least one identifier line right after it. Both choices are listed
            // in the error text. An empty next is rejected.
            lineAnterior = "15321;15322";
            if (lineNext.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + lineAnterior);
            }

            return null;            
        }
    }
}
