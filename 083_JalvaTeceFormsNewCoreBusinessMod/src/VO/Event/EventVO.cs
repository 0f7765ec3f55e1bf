/*
 * Event record for a logged document, holding the event type, sequence, protocol, dates, status
 * code and returned XML, plus a link to process data.
 */
using System;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Event
{
    public class EventVO : JalvaTec.eForms.New.Core.VO.Entity
    {
        private ProcessDataVO _processData;
        private long _processDataId;

        public virtual EventEnum TpEvento { get; set; }
        public virtual Int16 NSeq { get; set; }
        public virtual long? NProt { get; set; }
        public virtual LogDocumentVO LogDocument { get; set; }
        public virtual DateTime EventDate { get; set; }

        public virtual ProcessDataVO ProcessData
        {
            get { return _processData; }
            // Setting a non-null ProcessData copies its Id into ProcessDataId before storing it;
            // setting null clears only the reference.
            set
            {
                if (value != null)
                    ProcessDataId = value.Id;

                _processData = value;
            }
        }

        public virtual long ProcessDataId
        {
            get
            {
                // An id of 0 or below falls back to the loaded object, so a ProcessData that is
                // saved after assignment, say with Id 7, still reads as 7.
                if (_processDataId <= 0 && ProcessData != null)
                    return ProcessData.Id;

                return _processDataId;

            }
            set { _processDataId = value; }
        }

        public virtual int? CStat { get; set; }
        public virtual bool Colded { get; set; }
        public virtual DateTime? DHRegEvento { get; set; }
        public virtual String RetXML { get; set; }
    }
}
