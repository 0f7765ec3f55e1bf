/*
 * Checks where a 15244 line (<lacUnidTransp>) may sit: its parent must be 15242, the line before
 * it only 15242 or another 15244, and the line after it one of six codes. The first failing test
 * returns a TransformError, and null means the line is accepted.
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
    internal class CTe15244Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Método para validar a sequência
        /// </summary>
        /// <param name="engine">Engine de processamento</param>
        /// <param name="ctx">Contexto do arquivo</param>
        /// <returns>Retorna o erro encontrado ou null</returns>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {        
            string line = "15244";
            string tag = "<lacUnidTransp>";

            var nodeFather = "15242";
            // Parent is tested before anything else, so a line under the wrong node is reported as
            // a missing father even when its neighbours are valid.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(nodeFather))
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", string.Format(InterpreterHelper.msgMissingFather, nodeFather));
            }
            
            var linePrevious = "15242;15244";            
            var lineAnterior = "15240";
            // Previous "15244" passes, which allows several 15244 lines in a row.
            if (linePrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + lineAnterior);
            }

            var lineNext = "15240;15242;15244;15246;15300;15900";            
            lineAnterior = "15900";
            // Next "15246" passes, while "15248" is not listed and fails with 15900 in the
            // message.
            if (lineNext.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + lineAnterior);
            }

            return null;            
        }
    }
}
