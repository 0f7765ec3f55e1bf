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
    internal class CTe15246Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Método para validar a sequência
        /// </summary>
        /// <param name="engine">Engine de processamento</param>
        /// <param name="ctx">Contexto do arquivo</param>
        /// <returns>Retorna o erro encontrado ou null</returns>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {        
            string line = "15246";
            string tag = "<infUnidCarga>";

            var nodeFather = "15242";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(nodeFather))
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", string.Format(InterpreterHelper.msgMissingFather, nodeFather));
            }
            
            var linePrevious = "15242;15244;15246;15248";            
            var lineAnterior = "15242";
            // Previous "15244" passes, so this line can follow a run of 15244 lines under a 15242
            // parent.
            if (linePrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + lineAnterior);
            }

            var lineNext = "15240;15242;15246;15248;15300;15900";            
            lineAnterior = "15900";
            // Next "15248" passes, while "15244" is absent and fails. An empty Next fails through
            // IsNullOrEmpty, because IndexOf("") returns 0.
            if (lineNext.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + lineAnterior);
            }

            return null;            
        }
    }
}
