/*
 * Settings for one DFe consultation configuration: CNPJ, state, document and consult kinds, NSU
 * position, timing and behaviour flags. The certificate name is stored as given but read back
 * through JobCertificateCache using this Id. The constructor seeds it from InitField and marks the
 * configuration active.
 */
using JalvaTec.eForms.VO.EntryDestConsult.DFeConsult;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Security;
using System;

namespace JalvaTec.eForms.VO.DFeService
{
    public class DFeConfigVO
    {
        public long Id { get; set; }

        public string Cnpj { get; set; }

        public int UF { get; set; }

        public DFeDocumentKindEnum DocumentKind { get; set; }

        /// <summary>
        /// Backing value for Certificate. It is public, so it can be read or set directly without
        /// going through the cache.
        /// </summary>
        public string _certName { get; set; }
        public string Certificate {
            
            // Returns whatever the cache gives for this Id and the stored name, so a read can
            // differ from the last value set.
            get { return JobCertificateCache.GetJobCertificateNameDFe(this.Id, _certName); }
            set { _certName = value; }

        }

        public long NSU { get; set; }

        public DateTime LastConsultation { get; set; }

        public DFeConsultKindEnum ConsultKind { get; set; }

        public DateTime StartConsultDate { get; set; }

        public long DFeInstanceId { get; set; }

        public bool IntegrateManifestationResult { get; set; }

        public bool AdvanceConsult { get; set; }

        public string ConsultStatus
        {
            // Display text derived from AdvanceConsult: "Habilitado" when true, "Desabilitado"
            // when false.
            get { return AdvanceConsult ? "Habilitado" : "Desabilitado"; }
        }

        public string LastReturnXml { get; set; }

        /// <summary>
        /// Indica se as ocorrências que chegam na consulta devem ser armazenadas.
        /// </summary>
        public bool StoreReturns { get; set; }

        public bool Active { get; set; }

        public DFeConfigVO()
        {
            this.Certificate = InitField.iTextOpt;

            this.Active = true;
        }

        public bool ImproperConsumption { get; set; }

        public bool CanAdvanceConsult { get; set; }
    }
}
