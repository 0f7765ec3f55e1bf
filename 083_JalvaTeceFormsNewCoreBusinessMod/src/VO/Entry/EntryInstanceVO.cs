/*
 * Entry service instance that owns a list of entry executors.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Entry
{
    public class EntryInstanceVO : JalvaTec.eForms.New.Core.VO.Entity
    {
        /// <summary>
        /// Starts with an empty executor list and a fixed service name used as it stands, without
        /// the DomainHelper call that the other instance records make.
        /// </summary>
        public EntryInstanceVO()
        {
            EntryExecutors = new List<EntryExecutorVO>();

            ServiceName = "JalvaTeceFormsEntryDocumentsServiceID";
        }

        public virtual long ControlId { get; set; }
        public virtual String Name { get; set; }

        public virtual String ServiceName { get; set; }

        public virtual bool Registered { get; set; }
        public virtual List<EntryExecutorVO> EntryExecutors { get; set; }
    }
}
