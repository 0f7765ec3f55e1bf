using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Parameters
{
    /// <summary>
    /// No constructor: counts and intervals default to 0, and the reject lists default to null.
    /// </summary>
    [XmlRoot(ElementName = "ConfigAutomaticReprocessingVO")]
    public class ParametersAutomaticReprocessingXmlConfigVO
    {
        #region - Propriedades da classe -

        public bool SyncPendingEPEC { get; set; }

        /// <summary>
        /// Número de tentativas de de envio automático de contingência EPEC
        /// </summary>
        public int NumberOfAttemptsEPEC { get; set; }

        /// <summary>
        /// Tempo em segundos entre uma tentativa e outra de reenvio para SEFAZ
        /// </summary>
        public int TimeBetweenAttemptsEPEC { get; set; }

        /// <summary>
        /// Ativa o reenvio automático para documentos MDFe rejeitados pela SEFAZ no momento de envio do lote para SEFAZ
        /// </summary>
        public bool AutReprocessRejectedDoc { get; set; }
               
        /// <summary>
        /// Número de tentativas de reenvio automático para documentos MDF-e com status de rejeitado e não autorizado.
        /// </summary>
        public int NumberOfAttempts { get; set; }

        /// <summary>
        /// Tempo em segundos entre uma tentativa e outra de reenvio para SEFAZ
        /// </summary>
        public int TimeBetweenAttempts { get; set; }

        /// <summary>
        /// Status de rejeição para que o reenvio seja efetuado, segregado por vírgula.
        /// Usado no reenvio automático. Este parâmetro tem a finalidade de controlar quais rejeições podem ser reenviadas sem a interferência do usuário.
        /// 
        /// Parâmetro de entrada
        /// </summary>
        public string OutputCStatReject { get; set; }

        /// <summary>
        /// Status de rejeição para que o reenvio seja efetuado, segregado por vírgula, para reenvio na entrada de documentos do JalvaTec.
        /// Parâmetro de entrada
        /// </summary>
        public string EntryCStatReject { get; set; }
        
        #endregion
    }
}
