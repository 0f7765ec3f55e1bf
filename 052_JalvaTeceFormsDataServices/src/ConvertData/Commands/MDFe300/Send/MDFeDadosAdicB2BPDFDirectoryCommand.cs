using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    /// <summary>
    /// Classe de Comando da tag B2BPDFDirectory
    /// </summary>
    public class MDFeDadosAdicB2BPDFDirectoryCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        #region Attributes

        /// <summary>
        /// Posição do diretório no vetor
        /// </summary>
        private static readonly int directory = 1;

        #endregion Attributes

        #region Construtors

        /// <summary>
        /// Cosntrutor da classe de DadosAdicB2BPDFDirectoryCommand
        /// </summary>
        /// <param name="data">Dados carregados a partir do txt</param>
        public MDFeDadosAdicB2BPDFDirectoryCommand(string data)
            : base(data)
        {
        }

        #endregion Construtors

        #region Methods

        /// <summary>
        /// Executa o comando DadosAdicB2BPDFDirectory atraves de nodos no documento
        /// </summary>
        /// <param name="sb">StringBuilder do Documento</param>
        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(this.Data))
            {
                // The line read here is dropped; the fields come from splitting all of Data.
                sr.ReadLine();
                var temp = Data;
                // Index 1 holds the PDF directory after the record prefix.
                var dados = temp.Split(Separator);
                try
                {
                    // The prefix and tag name go into any error raised for a missing or bad value.
                    this.AddTag("B2BPDFDirectory", dados[directory], sb, DadosAdicB2BPDFDirectory, "<B2BPDFDirectory>");
                }
                catch (IndexOutOfRangeException ioor)
                {
                    // A line without a directory field is recorded instead of stopping the
                    // conversion.
                    Engine.CreateError(new TransformError(NumberLine, DadosAdicB2BPDFDirectory, "<B2BPDFDirectory>", string.Empty, @"Faltou campos necessários", ioor.Message));
                }
                catch (Exception exp)
                {
                    Engine.CreateError(new TransformError(NumberLine, DadosAdicB2BPDFDirectory, "<B2BPDFDirectory>", string.Empty, @"Erro não identificado", exp.Message));
                }
            }
        }

        #endregion Methods
    }
}
