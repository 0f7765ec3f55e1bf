/*
 * Holds settings for monitoring numbering failures: two flags, an instance id, an execution time
 * and a begin date. The time and the date go to XML through string properties.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace JalvaTec.eForms.Services.Business.Config
{
    public class ConfigNumberFailureVO
    {
        public bool ActiveMonitorNumberFailure { get; set; }
        public bool DisableRejectedDocuments { get; set; }
        public long InstanceId { get; set; }


        [XmlIgnore()]
        public TimeSpan? ExecutionTime { get; set; }

        /// <summary>
        /// Written with TimeSpan.ToString, for example 02:30:00, and read with TimeSpan.Parse.
        /// Blank text gives null, and a null time writes no element.
        /// </summary>
        [XmlElement("ExecutionTime")]
        public string ExecutionTimeStr
        {
            get { return this.ExecutionTime != null ? this.ExecutionTime.ToString() : null; }
            set
            {
                if (!String.IsNullOrWhiteSpace(value))
                    this.ExecutionTime = TimeSpan.Parse(value);
                else
                    this.ExecutionTime = null;
            }
        }

        [XmlIgnore()]
        public DateTime DateBegin { get; set; }

        [XmlElement("DateBegin")]
        public string DateBeginStr
        {
            // Only the date goes to XML, as yyyy-MM-dd in the invariant culture, so any time part
            // is lost. Text in any other format makes ParseExact throw.
            get { return DateBegin.ToString("yyyy-MM-dd"); }
            set { DateBegin = DateTime.ParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture); }
        }


        /// <summary>
        /// A new object has ExecutionTime 00:00:00 rather than null, InstanceId -1 and today's
        /// local date.
        /// </summary>
        public ConfigNumberFailureVO()
        {
            this.ActiveMonitorNumberFailure = false;
            this.InstanceId = -1;
            this.ExecutionTime = new TimeSpan(0, 0, 00);
            this.DateBegin = DateTime.Now.Date;
        }
    }
}
