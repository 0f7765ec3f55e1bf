using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    /// <summary>
    /// Classe de Comando de Inicialização da tag Dados adicionais
    /// </summary>
    public class MDFeDadosAdicHeaderCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        #region Construtors

        /// <summary>
        /// Cosntrutor da classe de DadosAdicHeadercommand
        /// </summary>
        /// <param name="data">Dados carregados a partir do txt</param>
        public MDFeDadosAdicHeaderCommand(string data)
            : base(data)
        {
        }

        #endregion Construtors

        #region Methods

        /// <summary>
        /// Executa o comando header da tag dadosAdic atraves de nodos no documento
        /// </summary>
        /// <param name="sb">StringBuilder do Documento</param>
        public void Execute(StringBuilder sb)
        {
            // Opens dadosAdic. Every child command must run between this and the footer command,
            // or the XML is left unbalanced.
            sb.Append("<dadosAdic>");
        }
        #endregion Methods
    }
}
