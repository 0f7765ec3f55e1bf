/*
 * Entity that links a filter message and its date to a process and a job, with an optional
 * document number and serie and an integer Kind; every member is a virtual auto-property with no
 * logic of its own.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.VO;
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Filter
{
    public class LogFilterDocumentVO : Entity
    {
        public virtual ProcessVO Process { get; set; }
        public virtual TorrelioJobVO Job { get; set; }
        public virtual string FilterMessage { get; set; }
        public virtual DateTime FilterDate { get; set; }
        /// <summary>
        /// Both this and Serie are nullable, so a record can exist without any document number or
        /// serie.
        /// </summary>
        public virtual int? DocumentNumber { get; set; }
        public virtual short? Serie { get; set; }
        public virtual int Kind { get; set; }
    }
}
