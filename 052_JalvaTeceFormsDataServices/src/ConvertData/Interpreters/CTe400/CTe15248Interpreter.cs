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
    internal class CTe15248Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Método para validar a sequência
        /// </summary>
        /// <param name="engine">Engine de processamento</param>
        /// <param name="ctx">Contexto do arquivo</param>
        /// <returns>Retorna o erro encontrado ou null</returns>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {        
            string line = "15248";
            string tag = "<lacUnidCarga>";

            var nodeFather = "15246";
            // A node with no parent and a node whose parent has another code both produce the same
            // missing-father error naming 15246.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(nodeFather))
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", string.Format(InterpreterHelper.msgMissingFather, nodeFather));
            }
            
            var linePrevious = "15246;15248";            
            var lineAnterior = "15246";
            // Previous "15248" passes, which allows repeated 15248 lines, while "15244" fails and
            // the message names 15246.
            if (linePrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + lineAnterior);
            }

            var lineNext = "15240;15242;15246;15248;15300;15900";            
            lineAnterior = "15900";
            // Next "15240" passes, so a new 15240 line can start right after this one. Next
            // "15244" is absent and fails.
            if (lineNext.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + lineAnterior);
            }

            return null;            
        }
    }
}
