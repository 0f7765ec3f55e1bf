using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    /// <summary>
    /// Classe de Comando de Inicialização da tag ResponsavelTecnico
    /// </summary>
    public class MDFeDadosAdicResponsavelTecnicoHeaderCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        #region Construtors

        /// <summary>
        /// Cosntrutor da classe de DadosAdicResponsavelTecnicoHeadercommand
        /// </summary>
        /// <param name="data">Dados carregados a partir do txt</param>
        public MDFeDadosAdicResponsavelTecnicoHeaderCommand(string data)
            : base(data)
        {
        }

        #endregion Construtors

        #region Methods

        /// <summary>
        /// Executa o comando header da tag ResponsavelTecnico atraves de nodos no documento
        /// </summary>
        /// <param name="sb">StringBuilder do Documento</param>
        public void Execute(StringBuilder sb)
        {
            // Opens RespTecContingencias; the Contingencia entries and then the footer must come
            // after it.
            sb.Append("<RespTecContingencias>");
        }
        #endregion Methods
    }
}
