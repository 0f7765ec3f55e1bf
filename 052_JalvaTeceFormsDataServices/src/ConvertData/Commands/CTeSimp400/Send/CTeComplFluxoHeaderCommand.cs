/*
 * Opens the fluxo group and writes the xOrig field taken from field 1 of the split line. The
 * matching "</fluxo>" comes from CTeComplFluxoFooterCommand.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    /// <summary>
    /// Classe responsável por gerenciar a abertura do grupo fluxo
    /// </summary>
    public class CTeComplFluxoHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="data"></param>
        public CTeComplFluxoHeaderCommand(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Zero-based index, so this is the second element of the split line.
        /// </summary>
        private static readonly int xOrig = 1;

        /// <summary>
        /// Define a ordem da criação do XML
        /// CTeInfCTe-Compl
        /// </summary>
        /// <param name="sb"></param>
        public void Execute(StringBuilder sb)
        {
            // Split keeps empty entries, so an empty xOrig still has an element at index 1.
            string[] values = Data.Split(AbstractTransformToXml.Separator);

            try
            {
                // The open tag is appended before the field is read. A line with a single field
                // therefore leaves "<fluxo>" in the output while the error is logged.
                sb.Append("<fluxo>");
                // Indexing the array directly throws IndexOutOfRangeException when the line has
                // fewer than two fields.
                AddOptionalTag("xOrig", values[xOrig], sb);
            }
            catch (IndexOutOfRangeException ex)
            {
                // Errors from this command are filed under the Compl group code and the "<compl>"
                // context, not a fluxo one.
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoCompl, "<compl>", string.Empty, "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                // Any other exception is logged with the generic message and is not rethrown.
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoCompl, "<compl>", string.Empty, "Problema não identificado", ex.Message));
            }
           
        }
    }
}
