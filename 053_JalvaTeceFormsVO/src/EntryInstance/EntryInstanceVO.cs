/*
 * Describes one entry instance: id, name, control id, registration flag, a service name with a
 * fixed default, and the executors it owns. The executors list starts empty, not null, so callers
 * can add to it without a check, and each EntryExecutorVO can point back through its own
 * EntryInstance property.
 */
using JalvaTec.eForms.VO.EntryExecutor;
using System.Collections.Generic;

namespace JalvaTec.eForms.VO.EntryInstance
{
    public class EntryInstanceVO
    {
        private long _id;
        private string _name;
        private bool _registered;
        private long _controlId;

        /// <summary>
        /// Default kept until ServiceName is assigned.
        /// </summary>
        private string _serviceName = "JalvaTeceFormsEntryDocumentsServiceID";
        private List<EntryExecutorVO> _entryExecutors = new List<EntryExecutorVO>();

        public long ControlId
        {
            get { return _controlId; }
            set { _controlId = value; }
        }

        public List<EntryExecutorVO> EntryExecutors
        {
            get { return _entryExecutors; }
            set { _entryExecutors = value; }
        }

        public long Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string ServiceName
        {
            get { return _serviceName; }
            set { _serviceName = value; }
        }

        public bool Registered
        {
            get { return _registered; }
            set { _registered = value; }
        }
    }
}
