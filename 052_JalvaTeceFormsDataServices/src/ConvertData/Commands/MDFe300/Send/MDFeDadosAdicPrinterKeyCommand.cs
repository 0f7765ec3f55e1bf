using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    /// <summary>
    /// Classe de Comando da tag PrinterKey
    /// </summary>
    public class MDFeDadosAdicPrinterKeyCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        #region Attributes

        /// <summary>
        /// Posição printerKey no vetor
        /// </summary>
        private static readonly int printerKey = 1;

        #endregion Attributes

        #region Construtors

        /// <summary>
        /// Cosntrutor da classe de DadosAdicPrinterKeycommand
        /// </summary>
        /// <param name="data">Dados carregados a partir do txt</param>
        public MDFeDadosAdicPrinterKeyCommand(string data)
            : base(data)
        {
        }

        #endregion Construtors

        #region Methods

        /// <summary>
        /// Executa o comando printerKey atraves de nodos no documento
        /// </summary>
        /// <param name="sb">StringBuilder do Documento</param>
        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(this.Data))
            {
                // This read is ignored; the fields come from splitting the whole of Data.
                sr.ReadLine();
                var temp = Data;
                // Index 1 holds the printer key after the record prefix.
                var dados = temp.Split(Separator);
                try
                {
                    // The tag is left out when the key field is absent, and the catch records why.
                    this.AddTag("PrinterKey", dados[printerKey], sb, DadosAdicPrinterKey, "<PrinterKey>");
                }
                catch (IndexOutOfRangeException ioor)
                {
                    // Missing-key errors carry the PrinterKey prefix for tracing.
                    Engine.CreateError(new TransformError(NumberLine, DadosAdicPrinterKey, "<PrinterKey>", string.Empty, @"Faltou campos necessários", ioor.Message));
                }
                catch (Exception exp)
                {
                    Engine.CreateError(new TransformError(NumberLine, DadosAdicPrinterKey, "<PrinterKey>", string.Empty, @"Erro não identificado", exp.Message));
                }
            }
        }
        #endregion Methods
    }
}
