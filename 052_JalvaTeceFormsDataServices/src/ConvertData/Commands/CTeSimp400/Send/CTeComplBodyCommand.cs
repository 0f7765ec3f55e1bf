/*
 * Writes the xObs field of a Compl record line into the XML being built: the line is split on the
 * shared separator and field 3 goes to AddOptionalTag. No tag of its own is written, since
 * CTeComplHeaderCommand appends "<compl>" and CTeComplFooterCommand appends "</compl>". Errors are
 * recorded through Engine.CreateError and are not rethrown.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    /// <summary>
    /// Classe responsável por gerenciar o grupo Compl
    /// </summary>
    public class CTeComplBodyCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="data"></param>
        public CTeComplBodyCommand(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Zero-based position in the split line, so xObs is the fourth field; fields 1 and 2 are
        /// not read here.
        /// </summary>
        private static readonly int xObs = 3;

        /// <summary>
        /// Define a ordem da criação do XML
        /// CTeInfCTe
        /// </summary>
        /// <param name="sb"></param>
        public void Execute(StringBuilder sb)
        {
            // Split keeps empty entries by default, so a line ending in a separator still counts
            // its empty last field.
            string[] values = Data.Split(AbstractTransformToXml.Separator);

            try
            {
                AddOptionalTag("xObs", values, xObs, sb);
            }
            catch (IndexOutOfRangeException ex)
            {
                // A missing field is reported as "Falta Campos" with the line number and the Compl
                // group code.
                this.Engine.CreateError(new TransformError(NumberLine, ConhecimentoCompl, "<compl>", string.Empty, "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                // Any other failure is recorded the same way, so conversion of the remaining lines
                // is not stopped.
                this.Engine.CreateError(new TransformError(NumberLine, ConhecimentoCompl, "<compl>", string.Empty, "Problema não identificado", ex.Message));
            }
        }
    }
}
