/*
 * Connector service instance with its remoting port, registration and monitoring flags, version
 * string, and the job and event executors it runs.
 */
using System;

using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
using JalvaTec.eForms.New.Core.Util;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Instance
{
    public class InstanceVO : JalvaTec.eForms.New.Core.VO.Entity
    {
        /// <summary>
        /// Sets the default service name through DomainHelper.AddDomainToServiceName and the port
        /// to 1; both executor lists stay null until they are assigned.
        /// </summary>
        public InstanceVO()
        {
            ServiceName = DomainHelper.AddDomainToServiceName("JalvaTeceFormsConnectorServiceID");
            RemotingPort = 1;
        }

        public virtual long ControlId { get; set; }

        public virtual String Name { get; set; }

        public virtual int RemotingPort { get; set; }

        public virtual String ServiceName { get; set; }

        public virtual bool Registered { get; set; }

        public virtual bool MonitorWS { get; set; }


        /// <summary>
        /// Job Executors from Instance
        /// </summary>
        public virtual IList<JobExecutorVO> JobExecutors { get; set; }

        /// <summary>
        /// Evet Executors from Instance
        /// </summary>
        public virtual IList<EventsExecutorVO> EventExecutors { get; set; }

        /// <summary>
        /// Dll version of the instance
        /// </summary>
        public virtual String VersionDll { get; set; }
        
    }
}
