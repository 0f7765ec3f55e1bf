using System;
using JalvaTec.eForms.VO.Connection.OutputConnection;

namespace JalvaTec.eForms.Services.Business.TorrelioJob
{
    /// <summary>
    /// Clone is a MemberwiseClone, so it is shallow: a copy shares every reference-type member with
    /// its source, inherited ones included. Changing such a member through one changes it for the
    /// other.
    /// </summary>
    public class XMLEntryCTeConfigVO : XMLEntryConfigVO, ICloneable
    {
        #region Construtor

        /// <summary>
        /// Defaults: no cold connection id, no DistDFe connection id, and FormularyType 1. DistDFe
        /// layout is off here, the opposite of the CTe-OS config. The boolean flags not listed
        /// start false.
        /// </summary>
        public XMLEntryCTeConfigVO()
        {
            CTeColdConnectionID = 0;
            ProcessOnlyIfCnpjIsTaker = false;
            CTeConnectionDFeID = 0;
            FormularyType = 1;
            ProcCTeDistDFeLayout = false;
        }

        #endregion

        #region Properties

        public int FormularyCTeLandscapeID { get; set; }

        public string FormularyCTeLandscapeName { get; set; }

        public int FormularyCTeID { get; set; }

        public string FormularyCTeName { get; set; }

        /// <summary>
        /// Utilizado para se o software usará contigência FSDA em caso de falta de comunicação externa
        /// </summary>
        public int CTeColdConnectionID { get; set; }

        public bool UseFormularyCTe { get; set; }
        /// <summary>
        /// Indica se a a utilizaçao da Autorizacao de desacordo esta habilitada
        /// </summary>
        public bool UseADe { get; set; }
        /// <summary>
        /// Indicar se deve ser processado o ADE em caso de rejeição
        /// </summary>
        public bool IntegrateADeReject { get; set; }
        /// <summary>
        /// Indica se a a F5 do ADE estara no XML.
        /// </summary>
        public string ADeToken { get; set; }
        /// <summary>
        /// Versão do leiaute ADE.
        /// </summary>
        public string ADeVersion { get; set; }

        public bool ProcessOnlyIfCnpjIsTaker { get; set; }

        /// <summary>
        /// This connection id is a long, while the other ids in this class are int.
        /// </summary>
        public long CTeConnectionDFeID { get; set; }

        #region CNPJ Validation

        /// <summary>
        /// All CNPJ validation flags start false, so no party's CNPJ is checked unless the job
        /// turns its flag on.
        /// </summary>
        public bool ValidateRemCNPJ { get; set; }

        public bool ValidateExpedCNPJ { get; set; }

        public bool ValidateRecebCNPJ { get; set; }

        public bool ValidateAutXmlCNPJ { get; set; }

        #endregion

        public string CCe { get; set; }

        public short FormularyType { get; set; }

        #region InfCteComp xMsg Observation Config

        /// <summary>
        /// Caractere usado para realizar quebra de linha no campo <![CDATA[ <xMsg> ]]> dentro do grupo <![CDATA[ <infCTeComp> ]]>
        /// para utilização no layout retrato
        /// </summary>
        public int InfCteComplxObsPrintBreaker { get; set; }

        /// <summary>
        /// Caractere usado para realizar quebra de linha no campo <![CDATA[ <xMsg> ]]> dentro do grupo <![CDATA[ <infCTeComp> ]]>
        /// para utilização no layout paisagem
        /// </summary>
        public int InfCteComplxObsPrintBreakerLandscape { get; set; }
        #endregion

        public bool ProcCTeDistDFeLayout { get; set; }

        /// <summary>
        /// Flag para controlar a habilitação do envio para BI
        /// </summary>
        public bool TORRELIOSpaceDataAnalysis { get; set; }
        #endregion
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
