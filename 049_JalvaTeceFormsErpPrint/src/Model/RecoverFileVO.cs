using JalvaTec.eForms.VO.ConnectorInstance;

namespace JalvaTec.eForms.ErpPrint.Model
{
    /// <summary>
    /// Describes a connector instance whose keys are waiting to be resent, and the folder holding
    /// its ".err" files.
    /// </summary>
    public class RecoverFileVO
    {
        /// <summary>
        /// Processando Connector
        /// </summary>
        public ConnectorInstanceVO ConnectorInstance { get; set; }

        /// <summary>
        /// Endereço do Connector
        /// </summary>
        public string ConnectorAddress { get; set; }

        /// <summary>
        /// Caminho do processamento
        /// </summary>
        public string Path { get; set; }
    }
}
