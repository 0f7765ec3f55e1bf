/*
 * Groups a list of TorrelioJobVO jobs with connector and cold instances, a priority and a dll
 * version string under one id and name. The constructor sets defaults, and Clone makes a
 * memberwise copy.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.VO.ColdInstance;
using JalvaTec.eForms.VO.ConnectorInstance;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;

namespace JalvaTec.eForms.VO.ThreadJob
{
    public class ThreadTORRELIOJobVO : ICloneable
    {
        public ThreadTORRELIOJobVO()
        {
            // Defaults come from InitField: VersionDll and name empty, ConnectorInstanceId and id
            // -1; jobPriority starts at 1 and both instance objects stay null.
            this.VersionDll = InitField.iTextOpt;
			this.ConnectorInstanceId = InitField.iNumberOpt;
			this.MountLotsByFile = false;
            // A fresh empty list per instance, so jobs can be added straight after construction.
            this.TorrelioJobs = new List<TorrelioJobVO>();
            this.jobPriority = 1;
            this.name = InitField.iTextOpt;
            this.id = InitField.iNumberOpt;
        }

        public int id { get; set; }

        public string name { get; set; }

        public int jobPriority { get; set; }

        public List<TorrelioJobVO> TorrelioJobs { get; set; }

        public bool MountLotsByFile { get; set; }

		public ConnectorInstanceVO ConnectorInstance { get; set; }

        public ColdInstanceVO ColdInstance { get; set; }

        public long ConnectorInstanceId { get; set; }

        public string VersionDll { get; set; }

        /// <summary>
        /// Shallow copy; clones share the TorrelioJobs list and the instance objects.
        /// </summary>
        public Object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
