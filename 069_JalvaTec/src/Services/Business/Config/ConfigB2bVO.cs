/*
 * Holds B2B service settings for XML serialization; constructor defaults stay in place for any
 * element missing from the XML. The bool and TimeSpan properties are not serialized themselves.
 * Each one reads and writes a string twin that carries the XML element, so the string is the
 * stored value.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JalvaTec.Services.Business.Config
{
    public class ConfigB2BVO
    {
        public ConfigB2BVO()
        {
            EmailAccountId = -1;
            Errors = new List<String>();
            AttemptSendInterval = 2;
            B2bServiceExecutionTime = 60;
            B2bServiceAlwaysExecute = true;
            B2bServiceTimeStart = new TimeSpan(12, 0, 0);
            AutReprocessB2BError = false;
            B2BErrorMaxAttempt = 1;
            B2BErrorIntervalAttempt = 60;
        }

        public int EmailAccountId { get; set; }

        /// <summary>
        /// Reading with a null string gives false, because Convert.ToBoolean treats a null string
        /// as false; the constructor stores "True".
        /// </summary>
        [XmlIgnore]
        public bool B2bServiceAlwaysExecute 
        { 
            get 
            {
                return Convert.ToBoolean(B2bServiceAlwaysExecuteString);
            }
            set 
            {
                B2bServiceAlwaysExecuteString = value.ToString();
            }
        }

        [XmlElement("B2bServiceAlwaysExecute")]
        public String B2bServiceAlwaysExecuteString { get; set; }

        /// <summary>
        /// TimeSpan.Parse throws on a null or malformed string; the constructor default stores
        /// "12:00:00".
        /// </summary>
        [XmlIgnore]
        public TimeSpan B2bServiceTimeStart 
        {
            get => TimeSpan.Parse(B2bServiceTimeStartString); 
            set => B2bServiceTimeStartString = value.ToString();
        }

        [XmlElement("B2bServiceTimeStart")]
        public String B2bServiceTimeStartString { get; set; }
        public int B2bServiceExecutionTime { get; set; }

        [XmlArray("Errors"), XmlArrayItem("ErrorMessage")]
        public List<String> Errors { get; set; }
        public int AttemptSendInterval { get; set; }

        public bool AutReprocessB2BError { get; set; }
        public int B2BErrorMaxAttempt { get; set; }
        public int B2BErrorIntervalAttempt { get; set; }
    }
}
