/*
 * Base for entry document consultations, holding job, connection, recipient CNPJ, NSU position and
 * the manual and ERP flags. The constructor sets Id, JobId and ConnectionId to -1 and NSU to zero,
 * and subclasses set WSKind and LastConsultation.
 */
using JalvaTec.eForms.VO.Util;
using System;

namespace JalvaTec.eForms.VO.EntryDestConsult
{
    public abstract class AbstractEntryConsultVO
    {        
        /// <summary>
        /// Starts as an empty string rather than null, so comparisons in Equals work on a fresh
        /// object.
        /// </summary>
        private string _cnpjDest = string.Empty;

        /// <summary>
        /// Identifica consulta para documento digitado a partir de sistemas de ERP 
        /// que já estão cientes do documento e somente querem recebê-lo de volta no seu sistema.
        /// </summary>
        public bool ERPConsult { get; set; } = false;

        public AbstractEntryConsultVO()
        {
            this.ManualConsult = false;

            this.Nsu = 0;

            this.ConnectionId = -1;

            this.JobId = -1;

            this.Id = -1;
        }

        public long Id { get; set; }

        public long JobId { get; set; }

        public long ConnectionId { get; set; }

        public string CnpjDest
        {
            get { return _cnpjDest; }
            set { _cnpjDest = value; }
        }

        public long Nsu { get; set; }

        public DateTime LastConsultation { get; set; }

        public bool ManualConsult { get; set; }

        public WSConsultKindEnum WSKind { get; set; }

        public bool UtilizeManualDfe { get; set; }

        /// <summary>
        /// Two consultations are equal when JobId, CnpjDest and ConnectionId match. Id, Nsu, dates
        /// and flags are ignored, so two objects that differ only in NSU compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            AbstractEntryConsultVO otherConsult = (AbstractEntryConsultVO)obj;

            return (this.JobId == otherConsult.JobId
                    && this.CnpjDest == otherConsult.CnpjDest
                    && this.ConnectionId == otherConsult.ConnectionId);
        }
    }
}
