using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    /// <summary>
    /// Classe de Comando da tag ePrintServerAddress
    /// </summary>
    public class MDFeDadosAdicEPrintServerAddressCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        #region Attributes

        /// <summary>
        /// Posição ePrintServerAddress no vetor
        /// </summary>
        private static readonly int ePrintServerAddress = 1;

        #endregion Attributes

        #region Construtors

        /// <summary>
        /// Cosntrutor da classe de DadosAdicEPrintServerAddresscommand
        /// </summary>
        /// <param name="data">Dados carregados a partir do txt</param>
        public MDFeDadosAdicEPrintServerAddressCommand(string data)
            : base(data)
        {
        }

        #endregion Construtors

        #region Methods

        /// <summary>
        /// Executa o comando DadosAdicEPrintServerAddress atraves de nodos no documento
        /// </summary>
        /// <param name="sb">StringBuilder do Documento</param>
        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(this.Data))
            {
                // This read result is unused; the split below covers the whole data.
                sr.ReadLine();
                var temp = Data;
                // Field 1, after the prefix, holds the server address.
                var dados = temp.Split(Separator);
                try
                {
                    // The address is written as given; AddTag sets how the value is checked.
                    this.AddTag("ePrintServerAddress", dados[ePrintServerAddress], sb, DadosAdicEPrintServerAddress, "<ePrintServerAddress>");
                }
                catch (IndexOutOfRangeException ioor)
                {
                    // A missing address field is logged with the record prefix and the tag is left
                    // out.
                    Engine.CreateError(new TransformError(NumberLine, DadosAdicEPrintServerAddress, "<ePrintServerAddress>", string.Empty, @"Faltou campos necessários", ioor.Message));
                }
                catch (Exception exp)
                {
                    Engine.CreateError(new TransformError(NumberLine, DadosAdicEPrintServerAddress, "<ePrintServerAddress>", string.Empty, @"Erro não identificado", exp.Message));
                }
            }
        }
        #endregion Methods
    }
}
