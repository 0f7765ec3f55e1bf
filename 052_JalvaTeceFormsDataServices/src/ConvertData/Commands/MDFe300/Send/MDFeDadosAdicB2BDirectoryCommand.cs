using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    /// <summary>
    /// Classe de Comando da tag B2BDirectory
    /// </summary>
    public class MDFeDadosAdicB2BDirectoryCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        #region Attributes

        /// <summary>
        /// Posição do diretório no vetor
        /// </summary>
        private static readonly int directory = 1;

        #endregion Attributes

        #region Construtors

        /// <summary>
        /// Cosntrutor da classe de DadosAdicB2BDirectoryCommand
        /// </summary>
        /// <param name="data">Dados carregados a partir do txt</param>
        public MDFeDadosAdicB2BDirectoryCommand(string data)
            : base(data)
        {
        }

        #endregion Construtors

        #region Methods

        /// <summary>
        /// Executa o comando DadosAdicB2BDirectory atraves de nodos no documento
        /// </summary>
        /// <param name="sb">StringBuilder do Documento</param>
        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(this.Data))
            {
                // This read result is discarded; the split below works on the whole data, not only
                // the first line.
                sr.ReadLine();
                var temp = Data;
                // Field 0 is the record prefix and field 1 the directory.
                var dados = temp.Split(Separator);
                try
                {
                    // A missing directory field goes to the catch below and is recorded with the
                    // record prefix.
                    this.AddTag("B2BDirectory", dados[directory], sb, DadosAdicB2BDirectory, "<B2BDirectory>");
                }
                catch (IndexOutOfRangeException ioor)
                {
                    Engine.CreateError(new TransformError(NumberLine, DadosAdicB2BDirectory, "<B2BDirectory>", string.Empty, @"Faltou campos necessários", ioor.Message));
                }
                catch (Exception exp)
                {
                    Engine.CreateError(new TransformError(NumberLine, DadosAdicB2BDirectory, "<B2BDirectory>", string.Empty, @"Erro não identificado", exp.Message));
                }
            }
        }

        #endregion Methods
    }
}
