/*
 * Describes a Cold processor instance: its ids, work path, service name, the entry and event
 * executors and thread jobs attached to it, and its configuration. The configuration lives in
 * ConfigXmlObject; ConfigXml turns it into an XML string and back through CoreUtil, so both views
 * read the same object.
 */
using JalvaTec.eForms.VO.EntryExecutor;
using JalvaTec.eForms.VO.EventsExecutor;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.eForms.VO.Util;
using System.Collections.Generic;

namespace JalvaTec.eForms.VO.ColdInstance
{
    public class ColdInstanceVO
    {
        /// <summary>
        /// Gives every list and the config object a non-null start and sets the default service
        /// name.
        /// </summary>
        public ColdInstanceVO()
        {
            this.ServiceName = "JalvaTeceFormsColdProcessorServiceID";
            this.EventsExecutor = new List<EventsExecutorVO>();
            this.EntryExecutors = new List<EntryExecutorVO>();
            this.ThreadTorrelioJobs = new List<ThreadTORRELIOJobVO>();
            this.ConfigXmlObject = new ColdInstanceConfigXml();
        }

        #region Member Variables
        public long ControlId { get; set; }
        public List<ThreadTORRELIOJobVO> ThreadTorrelioJobs { get; set; }
        public List<EntryExecutorVO> EntryExecutors { get; set; }
        public List<EventsExecutorVO> EventsExecutor { get; set; }
        public long Id { get; set; }
        public string Name { get; set; }
        public string WorkPath { get; set; }
        public string ServiceName { get; set; }
        public bool Registered { get; set; }
        public string ConfigXml
        {
            // Serializes on every read, so the string always reflects the current ConfigXmlObject.
            get { return CoreUtil.SerializeWithoutNamespace(this.ConfigXmlObject); }
            set
            {
                // A null or empty string resets to a new, empty config instead of being
                // deserialized; any other value replaces the whole object.
                ConfigXmlObject = string.IsNullOrEmpty(value) ? new ColdInstanceConfigXml() : (ColdInstanceConfigXml)CoreUtil.Deserialize(value, typeof(ColdInstanceConfigXml));
            }
        }
        public ColdInstanceConfigXml ConfigXmlObject { get; set; }
        #endregion
    }

    /// <summary>
    /// Both block settings are kept as strings in the config XML.
    /// </summary>
    public class ColdInstanceConfigXml
    {
        public string CommitBlock { get; set; }
        public string TimeCommitBlock { get; set; }
    }
}
