/*
 * Opens the compl group and writes its first two fields, xCaracAd from index 1 and xCaracSer from
 * index 2. The group stays open for the body, obs and fluxo commands until CTeComplFooterCommand
 * appends "</compl>". Errors are logged through Engine.CreateError and not rethrown.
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
    public class CTeComplHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="data"></param>
        public CTeComplHeaderCommand(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Second element of the split line.
        /// </summary>
        private static readonly int xCaracAd = 1;
        /// <summary>
        /// Third element of the split line.
        /// </summary>
        private static readonly int xCaracSer = 2;
        

        /// <summary>
        /// Define a ordem da criação do XML
        /// CTeInfCTe
        /// </summary>
        /// <param name="sb"></param>
        public void Execute(StringBuilder sb)
        {
            // Split keeps empty entries, so blank fields still hold their positions.
            string[] values = Data.Split(AbstractTransformToXml.Separator);

            try
            {
                // The open tag is written before either field is read, so it is present even when
                // the line turns out short.
                sb.Append("<compl>");
                    // Read first: a line with exactly two fields writes xCaracAd here and then
                    // throws at the next line.
                    AddOptionalTag("xCaracAd", values[xCaracAd], sb);
                // Direct indexing throws IndexOutOfRangeException when index 2 is missing.
                AddOptionalTag("xCaracSer", values[xCaracSer], sb);
            }
            catch (IndexOutOfRangeException ex)
            {
                // Missing fields are reported as "Falta Campos" under the Compl group code.
                this.Engine.CreateError(new TransformError(NumberLine, ConhecimentoCompl, "<compl>", string.Empty, "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                // Other exceptions get the generic message and are not rethrown.
                this.Engine.CreateError(new TransformError(NumberLine, ConhecimentoCompl, "<compl>", string.Empty, "Problema não identificado", ex.Message));
            }
        }
    }
}
