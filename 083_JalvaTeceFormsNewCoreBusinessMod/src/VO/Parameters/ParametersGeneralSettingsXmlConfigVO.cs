/*
 * Holds general settings under root ConfigGeneralSettingsVO. These cover print confirmation and
 * its timeout, an impression control port, contingency print counts per document type and mode,
 * repository and storage flags, a server name, and search and validation flags. The constructor
 * supplies the defaults, so a fresh instance has working values without a stored configuration.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Parameters
{
    [XmlRoot("ConfigGeneralSettingsVO")]
    public class ParametersGeneralSettingsXmlConfigVO
    {
        #region - Propriedades da classe -


        public bool AbortConfirmImpression { get; set; }

        public int AbortConfirmImpressionTimeOut { get; set; }

        public int PortImpressionControl { get; set; }

        public bool PrintDocWithContingencyEmissionType { get; set; }

        public bool KeepRepository { get; set; }

        public bool StoreFDFAfterAut { get; set; }

        public string ServerName { get; set; }

        public int ContingencyFSDATotalPrintNFe { get; set; }

        public int ContingencyEPECTotalPrintNFe { get; set; }

        public int ContingencyFSDATotalPrintCTe { get; set; }

        public int ContingencyEPECTotalPrintCTe { get; set; }

        public int ContingencyOffLineTotalPrintCTe { get; set; }

        public int ContingencyTotalPrintMDFe { get; set; }

        public bool UseEformsDocSearch { get; set; }

        public bool InsertStatusPrintedDocument { get; set; }

        /// <summary>
        /// Valida os schemas dos documentos antes do envio para o web services(SEFAZ e SVC)
        /// </summary>
        public bool UseValidateSchemasDocumentsBeforeSend { get; set; }


        #endregion

        #region - Construtores -

        /// <summary>
        /// Defaults are a 30 confirmation timeout and port 4195. CT-e counts are 3 for FSDA, 2 for
        /// EPEC and 1 offline, and NFe counts are 2 for FSDA and 1 for EPEC.
        /// ContingencyTotalPrintMDFe is not set and stays 0.
        /// </summary>
        public ParametersGeneralSettingsXmlConfigVO()
        {
            this.UseEformsDocSearch = false;
            this.ContingencyFSDATotalPrintCTe = 3;
            this.ContingencyEPECTotalPrintCTe = 2;
            this.ContingencyOffLineTotalPrintCTe = 1;
            this.ContingencyFSDATotalPrintNFe = 2;
            this.ContingencyEPECTotalPrintNFe = 1;
            this.ServerName = "SERVIDOR250";
            this.KeepRepository = true;
            this.StoreFDFAfterAut = false;
            this.PortImpressionControl = 4195;
            this.AbortConfirmImpressionTimeOut = 30;
            this.AbortConfirmImpression = false;
            this.InsertStatusPrintedDocument = false;
            this.UseValidateSchemasDocumentsBeforeSend = false;
        }
        #endregion
    }
}
