/*
 * Checks where a 15240 line (<infNFe>) may sit: its parent node must be 15200, the previous line
 * one of eight listed codes, and the next line one of five. The tests run in that order, and the
 * first one that fails returns a TransformError; null accepts the line.
 */
using System;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    /// <summary>
    /// Classe para o CT-e
    /// </summary>    
    /// <created>20.11.2017</created>
    /// <changed>23.11.2017</changed>
    internal class CTe15240Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Método para validar a sequência
        /// </summary>
        /// <param name="engine">Engine de processamento</param>
        /// <param name="ctx">Contexto do arquivo</param>
        /// <returns>Retorna o erro encontrado ou null</returns>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {        
            string line = "15240";
            string tag = "<infNFe>";

            var nodeFather = "15200";
            // Convert.ToInt32 turns the code string into an int so it can be compared with the
            // numeric LineNumber. A node with no parent fails the same way as a node whose parent
            // has another code.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(nodeFather))
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", string.Format(InterpreterHelper.msgMissingFather, nodeFather));
            }

            var linePrevious = "15200;15240;15242;15244;15246;15248;15250;15252";            
            var lineAnterior = "15200";
            if (linePrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + lineAnterior);
            }

            var lineNext = "15240;15242;15250;15300;15900";
            lineAnterior = "15900";
            // IndexOf returns 0 for an empty string, so the IsNullOrEmpty clause is what rejects
            // an empty Next. Next "15300" passes, while "15260" fails with 15900 in the message.
            if (lineNext.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + lineAnterior);
            }

            return null;            
        }
    }
}
