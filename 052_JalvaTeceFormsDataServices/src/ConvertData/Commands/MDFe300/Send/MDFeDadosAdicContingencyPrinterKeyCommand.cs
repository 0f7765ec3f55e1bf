/*
 * Writes a ContingencyPrinterKey element from field 1 of the input line. A missing field or any
 * other exception is reported through Engine.CreateError under the DadosAdicContingencyPrinterKey
 * identifier instead of being thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    /// <summary>
    /// Classe de Comando da tag ContingencyPrinterKey
    /// </summary>
    public class MDFeDadosAdicContingencyPrinterKeyCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        #region Attributes

        /// <summary>
        /// Posição contingencyPrinterKey no vetor
        /// </summary>
        private static readonly int contingencyPrinterKey = 1;

        #endregion Attributes

        #region Construtors

        /// <summary>
        /// Cosntrutor da classe de DadosAdicContingencyPrinterKeycommand
        /// </summary>
        /// <param name="data">Dados carregados a partir do txt</param>
        public MDFeDadosAdicContingencyPrinterKeyCommand(string data)
            : base(data)
        {
        }

        #endregion Construtors

        #region Methods

        /// <summary>
        /// Executa o comando DadosAdicContingencyPrinterKey atraves de nodos no documento
        /// </summary>
        /// <param name="sb">StringBuilder do Documento</param>
        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(this.Data))
            {
                // The line read here is discarded, and the split below works on the whole of Data
                // rather than on the reader's output.
                sr.ReadLine();
                var temp = Data;
                var dados = temp.Split(Separator);
                try
                {
                    // Example: a line split into a single element has no index 1, so this throws
                    // IndexOutOfRangeException before AddTag runs.
                    this.AddTag("ContingencyPrinterKey", dados[contingencyPrinterKey], sb, DadosAdicContingencyPrinterKey, "<ContingencyPrinterKey>");
                }
                catch (IndexOutOfRangeException ioor)
                {
                    // In that case the error is recorded and this method appends nothing to sb.
                    Engine.CreateError(new TransformError(NumberLine, DadosAdicContingencyPrinterKey, "<ContingencyPrinterKey>", string.Empty, @"Faltou campos necessários", ioor.Message));
                }
                catch (Exception exp)
                {
                    // Any other exception, such as one raised inside AddTag, is recorded as an
                    // unidentified error instead of propagating to the caller.
                    Engine.CreateError(new TransformError(NumberLine, DadosAdicContingencyPrinterKey, "<ContingencyPrinterKey>", string.Empty, @"Erro não identificado", exp.Message));
                }
            }
        }
        #endregion Methods
    }
}
