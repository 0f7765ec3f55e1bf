using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    /// <summary>
    /// Classe de Comando da tag BloquearImpressao
    /// </summary>
    public class MDFeDadosAdicBloquearImpressaoCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        #region Construtors

        /// <summary>
        /// Cosntrutor da classe de DadosAdicBloquearImpressaoCommand
        /// </summary>
        /// <param name="data">Dados carregados a partir do txt</param>
        public MDFeDadosAdicBloquearImpressaoCommand(string data)
            : base(data)
        {
        }

        #endregion Construtors

        #region Methods

        /// <summary>
        /// Executa o comando DadosAdicBloquearImpressao atraves de nodos no documento
        /// </summary>
        /// <param name="sb">StringBuilder do Documento</param>
        public void Execute(StringBuilder sb)
        {
            // The tag is a flag with no content, so the line's fields are never read; just having
            // the line adds it.
            sb.Append("<BloquearImpressao></BloquearImpressao>");
        }
        #endregion Methods
    }
}
