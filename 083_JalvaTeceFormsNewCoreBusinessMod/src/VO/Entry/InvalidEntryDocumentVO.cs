/*
 * Records an incoming file that was rejected on entry, holding the job that received it, the entry
 * date, its file name and path, origin kind, reject message code, sender email and entry title.
 */
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Entry
{
    using JalvaTec.eForms.New.Core.Business.Model.Enum;
    using JalvaTec.eForms.New.Core.Business.Model.VO.Job;

    public class InvalidEntryDocumentVO : JalvaTec.eForms.New.Core.VO.Entity
    {
        public virtual TorrelioJobVO Job { get; set; }

        public virtual DateTime EntryDate { get; set; }

        public virtual String FileName { get; set; }

        public virtual OriginKindEnum Kind { get; set; }

        public virtual Int32 RejectMessageCode { get; set; }

        public virtual String FilePath { get; set; }

        public virtual String EmailSender { get; set; }

        public virtual String EntryTitle { get; set; }
    }
}
