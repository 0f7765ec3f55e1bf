/*
 * Configuration record for one connector service instance, grouping its thread jobs and events
 * executors with its identifiers, remoting port, service name and registration and monitoring
 * flags.
 */
using JalvaTec.eForms.VO.EventsExecutor;
using JalvaTec.eForms.VO.ThreadJob;
using System.Collections.Generic;

namespace JalvaTec.eForms.VO.ConnectorInstance
{
    public class ConnectorInstanceVO
    {
        /// <summary>
        /// Sets a fixed default service name, remoting port 1 and empty job and executor lists, so
        /// items can be added without null checks.
        /// </summary>
        public ConnectorInstanceVO()
        {
            this.ServiceName = "JalvaTeceFormsConnectorServiceID";
            this.RemotingPort = 1;
            this.ThreadTorrelioJobs = new List<ThreadTORRELIOJobVO>();
            this.EventsExecutors = new List<EventsExecutorVO>();
        }
        
        public List<EventsExecutorVO> EventsExecutors { get; set; }        
          
        public long ControlId { get; set; }

        public List<ThreadTORRELIOJobVO> ThreadTorrelioJobs { get; set; }

        public long Id { get; set; }

        public string Name { get; set; }

        public int RemotingPort { get; set; }

        public string ServiceName { get; set; }

        public bool Registered { get; set; }

        public bool MonitorWS { get; set; }

        public string VersionDll { get; set; }
    }
}
