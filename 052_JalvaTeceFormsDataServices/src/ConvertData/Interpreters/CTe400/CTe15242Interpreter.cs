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
    internal class CTe15242Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Método para validar a sequência
        /// </summary>
        /// <param name="engine">Engine de processamento</param>
        /// <param name="ctx">Contexto do arquivo</param>
        /// <returns>Retorna o erro encontrado ou null</returns>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {        
            string line = "15242";
            string tag = "<infUnidTransp>";

            var nodeFather = "15240";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(nodeFather))
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", string.Format(InterpreterHelper.msgMissingFather, nodeFather));
            }
            
            var linePrevious = "15240;15242;15244;15246;15248";            
            var lineAnterior = "15240";
            // IndexOf is a substring search over the semicolon list. Previous "15246" is found and
            // passes, while "15250" is not in the list and fails.
            if (linePrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + lineAnterior);
            }

            var lineNext = "15240;15242;15244;15246;15300;15900";            
            lineAnterior = "15900";
            // For example, Next "15300" passes, and "15250" is absent and fails. An empty Next is
            // caught by IsNullOrEmpty, since IndexOf("") returns 0.
            if (lineNext.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + lineAnterior);
            }

            return null;            
        }
    }
}
