using System;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.DestConsult
{
    public class DestConsultVO : JalvaTec.eForms.New.Core.VO.Entity
    {
        /// <summary>
        /// A new record shows "now" as its last consultation until a real value is assigned.
        /// </summary>
        public DestConsultVO()
        {
            LastConsultation = DateTime.Now;
        }

        /// <summary>
        /// NSU of the consult
        /// </summary>
        public virtual long Nsu { get; set; }

        /// <summary>
        /// Last consult to SEFAZ
        /// </summary>
        public virtual DateTime LastConsultation { get; set; }

        /// <summary>
        /// NDDocuments Job
        /// </summary>
        public virtual JalvaTec.eForms.New.Core.Business.Model.VO.Job.TorrelioJobVO Job { get; set; }

        /// <summary>
        /// Logged company CNPJ
        /// </summary>
        public virtual string CnpjDest { get; set; }

        /// <summary>
        /// Request of the consult destination
        /// </summary>
        public virtual ConsNFeDestVO ConsultItem { get; set; }

        /// <summary>
        /// The numeric parts below split CnpjDest into base, order and check digit; all of them are
        /// nullable.
        /// </summary>
        public virtual string CnpjDestStr { get; set; }

        public virtual long? CnpjDestBase { get; set; }

        public virtual int? CnpjDestOrdem { get; set; }

        public virtual int? CnpjDestDv { get; set; }
    }
}
