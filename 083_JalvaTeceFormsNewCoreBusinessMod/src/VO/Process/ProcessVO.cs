/*
 * Entity for one processing step. It links a parent registry process, output connection, printer,
 * log document, job, process data and event, and it can hold child processes. Most links are
 * stored as a nullable id, with a long wrapper that maps null to 0 and any value of zero or less
 * to null. ProcessData and ProcessDataId keep each other in step by hand, with a separate backing
 * field for each.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Print;
using JalvaTec.eForms.New.Core.VO;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Process
{
    public class ProcessVO : Entity, ICloneable
    {
        public virtual IList<ProcessVO> Children { get; set; }
        public virtual string DocSearchProtocol { get; set; }
        public virtual ProcessVO RegistryProcess { get; set; }
        public virtual long? RegistryProcessIdNullable { get; set; }
        /// <summary>
        /// The read gives 0 when no id is stored, and a write of 0 or less stores null. For
        /// example, writing 0 gives a null id and reading it back gives 0, while writing 12 stores
        /// 12. The same rule applies to ConnectionId, PrinterId, LogDocId and JobId.
        /// </summary>
        public virtual long RegistryProcessId
        {
            get { return RegistryProcessIdNullable.HasValue ? RegistryProcessIdNullable.Value : 0; }
            set { RegistryProcessIdNullable = value <= 0 ? (long?)null : value; }
        }
        public virtual OutputConnectionVO Connection { get; set; }
        public virtual long? ConnectionIdNullable { get; set; }
        public virtual long ConnectionId
        {
            get { return ConnectionIdNullable.HasValue ? ConnectionIdNullable.Value : 0; }
            set { ConnectionIdNullable = value <= 0 ? (long?)null : value; }
        }
        public virtual ProcessorEnum Kind { get; set; }

        public virtual DateTime? EndDate { get; set; }

        /// <summary>
        /// Data de inicio do processo
        /// </summary>
        public virtual DateTime StartDate { get; set; }

        public virtual PrinterVO Printer { get; set; }
        public virtual long? PrinterIdNullable { get; set; }
        public virtual long PrinterId
        {
            get { return PrinterIdNullable.HasValue ? PrinterIdNullable.Value : 0; }
            set { PrinterIdNullable = value <= 0 ? (long?)null : value; }
        }
        public virtual ProcessStatusEnum ProcessStatus { get; set; }
        public virtual LogDocumentVO LogDocument { get; set; }
        public virtual long? LogDocIdNullable { get; set; }
        public virtual long LogDocId
        {
            get { return LogDocIdNullable.HasValue ? LogDocIdNullable.Value : 0; }
            set { LogDocIdNullable = value <= 0 ? (long?)null : value; }
        }
        public virtual TorrelioJobVO Job { get; set; }
        public virtual long? JobIdNullable { get; set; }
        public virtual long JobId
        {
            get { return JobIdNullable.HasValue ? JobIdNullable.Value : 0; }
            set { JobIdNullable = value <= 0 ? (long?)null : value; }
        }
        public virtual ProcessDataVO ProcessData
        {
            get
            {
                return _processData;
            }
            set
            {
                // Setting a non-null object copies its Id into ProcessDataId; setting null leaves
                // the old id in place.
                if (value != null)
                    ProcessDataId = value.Id;
                _processData = value;
            }
        }
        public virtual long ProcessDataId
        {
            get
            {
                // An id of zero or less falls back to the attached ProcessData's Id, when there is
                // one.
                if (_processDataId <= 0 && ProcessData != null)
                    return ProcessData.Id;
                
                return _processDataId;
            }
            set { _processDataId = value; }
        }
        public virtual long? ProcessDataIdNullable
        {
            get
            {
                // Only exactly 0 becomes null; a negative id is returned unchanged.
                if (ProcessDataId == 0)
                    return null;

                return ProcessDataId;
            }

            set
            {
                // A null write is ignored, so it does not clear an id that is already set.
                if (value.HasValue)
                {
                    ProcessDataId = value.Value;
                }
            }
        }
        public virtual EventVO Event { get; set; }
        private long _processDataId;
        private ProcessDataVO _processData;

        public virtual object Clone()
        {
            // A shallow copy: Children, ProcessData and the other references are shared with the
            // original.
            return this.MemberwiseClone();
        }

        public virtual ProcessVO ReturnProcessWithEvent(ProcessVO processVO, EventVO eventVO)
        {
            // Sets Event on the argument, not on this instance, and returns that same argument.
            processVO.Event = eventVO;
            return processVO;
        }
    }
}
