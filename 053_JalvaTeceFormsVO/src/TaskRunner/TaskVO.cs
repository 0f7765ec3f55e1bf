/*
 * Base task settings: active by default and typed as input cleaning until a subclass sets its own
 * type, with an XML config and an update flag. Id is left out of XML serialization.
 */
using System;
using System.Xml.Serialization;

namespace JalvaTec.eForms.VO.TaskRunner
{
    public class TaskVO
    {
        public TaskVO()
        {
            this.Active = true;
            this.Type = TaskRunnerTypeEnum.InputCleaning;
        }

        [XmlIgnore]
        public long Id { get; set; }

        public bool Active { get; set; }

        public TaskRunnerTypeEnum Type { get; set; }

        public string XmlConfig { get; set; }

        public bool Updated { get; set; }
    }
}
