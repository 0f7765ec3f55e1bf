/*
 * Closes the fluxo group by writing the xDest and xRota fields of the line and then appending
 * "</fluxo>", which CTeComplFluxoHeaderCommand opened. Field positions are zero-based indexes into
 * the line split on the shared separator. Errors go to Engine.CreateError under the fluxo group
 * code.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    /// <summary>
    /// Classe responsável por gerenciar o fechamento do grupo fluxo
    /// </summary>
    public class CTeComplFluxoFooterCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="data"></param>
        public CTeComplFluxoFooterCommand(string data)
            : base(data)
        {
        }

        
        /// <summary>
        /// Field 2 of the split line; field 1 is not read by this command.
        /// </summary>
        private static readonly int xDest = 2;
        /// <summary>
        /// Field 3, the fourth element of the split line.
        /// </summary>
        private static readonly int xRota = 3;
       
        /// <summary>
        /// Define a ordem da criação do XML
        /// CTeInfCTe- Compl
        /// </summary>
        /// <param name="sb"></param>
        public void Execute(StringBuilder sb)
        {
           
            // Split keeps empty entries, so a line with three fields yields indexes 0 to 2 and
            // field 3 is missing.
            string[] values = Data.Split(AbstractTransformToXml.Separator);

            try
            {
               AddOptionalTag("xDest", values, xDest, sb);
                
                AddOptionalTag("xRota", values, xRota, sb);
                // This is reached only when both tag calls return normally. If either throws,
                // "</fluxo>" is not appended and only the error is recorded.
                sb.Append("</fluxo>");
            }
            catch (IndexOutOfRangeException ex)
            {
                // A missing field is reported as "Falta Campos" with the fluxo group code and
                // "<fluxo>" as context.
                this.Engine.CreateError(new TransformError(NumberLine, ConhecimentoComplFluxo, "<fluxo>", string.Empty, "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                // Other failures get the generic message, and the line is still not rethrown.
                this.Engine.CreateError(new TransformError(NumberLine, ConhecimentoComplFluxo, "<fluxo>", string.Empty, "Problema não identificado", ex.Message));
            }
        }
    }
}
