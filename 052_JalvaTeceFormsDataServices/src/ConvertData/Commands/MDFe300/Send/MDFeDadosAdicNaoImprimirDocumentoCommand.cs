using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    /// <summary>
    /// Classe de Comando da tag NaoImprimirDocumento
    /// </summary>
    public class MDFeDadosAdicNaoImprimirDocumentoCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        #region Construtors

        /// <summary>
        /// Cosntrutor da classe de DadosAdicNaoImprimirDocumentocommand
        /// </summary>
        /// <param name="data">Dados carregados a partir do txt</param>
        public MDFeDadosAdicNaoImprimirDocumentoCommand(string data)
            : base(data)
        {
        }

        #endregion Construtors

        #region Methods

        /// <summary>
        /// Executa o comando DadosAdicNaoImprimirDocumento atraves de nodos no documento
        /// </summary>
        /// <param name="sb">StringBuilder do Documento</param>
        public void Execute(StringBuilder sb)
        {
            // A content-free flag tag; the line's fields are never read, so just having the line
            // adds it.
            sb.Append("<NaoImprimirDocumento></NaoImprimirDocumento>");
        }
        #endregion Methods
    }
}
