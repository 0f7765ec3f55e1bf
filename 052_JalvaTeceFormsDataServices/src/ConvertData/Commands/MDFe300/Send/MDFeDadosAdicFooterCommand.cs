using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    /// <summary>
    /// Classe de Comando de Finalização da tag dadosAdic
    /// </summary>
    public class MDFeDadosAdicFooterCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        #region Construtors

        /// <summary>
        /// Cosntrutor da classe de DadosAdicFootercommand
        /// </summary>
        /// <param name="data">Dados carregados a partir do txt</param>
        public MDFeDadosAdicFooterCommand(string data)
            : base(data)
        {
        }

        #endregion Construtors

        #region Methods

        /// <summary>
        /// Executa o comando Footer da tag dadosAdic atraves de nodos no documento
        /// </summary>
        /// <param name="sb">StringBuilder do Documento</param>
        public void Execute(StringBuilder sb)
        {
            // This closes the element opened by the header command, so the two must run as a pair
            // around the dadosAdic children.
            sb.Append("</dadosAdic>");
        }
        #endregion Methods
    }
}
