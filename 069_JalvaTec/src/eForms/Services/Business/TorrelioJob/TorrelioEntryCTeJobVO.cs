using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.Services.Business.PowerBI;

namespace JalvaTec.eForms.Services.Business.TorrelioJob
{
    /// <summary>
    /// Unlike the CTe-OS job, this constructor does not set ProcessEvents or the send-at-once
    /// flags. Those keep whatever the base class and config constructor give.
    /// </summary>
    public class TorrelioEntryCTeJobVO : TorrelioEntryJobVO
    {
        #region Construtor

        public TorrelioEntryCTeJobVO()
            : base()
        {
            // As in the other job types, kind stores the enum value through GetHashCode.
            kind = TorrelioJobType.EntryCTe.GetHashCode();
            XMLConfig = new XMLEntryCTeConfigVO();
        }

        #endregion

        #region Properties

        public XMLEntryCTeConfigVO XMLConfig { get; set; }

        /// <summary>
        /// Conexão para envio do CT-e de outra UF em SVC-RS
        /// </summary>
        public CteConnectionVO SVCRSConnection { get; set; }

        /// <summary>
        /// Conexão para envio do CT-e de outra UF em SVC-SP
        /// </summary>
        public CteConnectionVO SVCSPConnection { get; set; }

        /// <summary>
        /// Formulário para documentos CT-e em retrato
        /// </summary>
        public FormularyCTe FormularyCTe { get; set; }

        /// <summary>
        /// Formulário para documentos CT-e em paisagem
        /// </summary>
        public FormularyCTe FormularyCTeLandscape { get; set; }

        /// <summary>
        /// Conexão do TORRELIO Space Data (Que era DFe no hom) para consultar os documentos em caso de não recebimento
        /// </summary>
        public CteConnectionVO CTeDfeConnection { get; set; }

        /// <summary>
        /// Configurações para integração com PowerBI
        /// </summary>
        public PowerBIConfig PowerBIConfig { get; set; }
        #endregion
    }
}
