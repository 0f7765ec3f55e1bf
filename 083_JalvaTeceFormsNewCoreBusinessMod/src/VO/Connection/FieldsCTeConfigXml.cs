/*
 * Settings block for a CTe connection, shaped for XmlSerializer by System.Xml.Serialization
 * attributes. The constructor seeds these defaults: status Online, the text flags "False", a
 * tolerated count of 3 and the cancel-limit text "1440". It also sets an offline window running
 * from one minute before construction to construction time.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Connection
{
    public class FieldsCTeConfigXml
    {
        public FieldsCTeConfigXml()
        {
            this.CurrentStatus = ConnectionStatusEnum.Online;
            this.UseOnlyDefaultNamespace = "False";
            this.ConnectionCte400 = "False";
            this.UseHyphen = "False";
            this.TimeZone = 0;
            this.NumberCstatTolerated = 3;
            this.TimeLimitCanc = "1440";
            this.ControlCancelTime = "False";
            this.ChangeStatusToOffline = false;
            // Both window bounds come from DateTime.Now, so they are in local time and differ from
            // one instance to the next.
            this.ChangeStatusToOfflineStart = DateTime.Now.AddMinutes(-1);
            this.ChangeStatusToOfflineEnd = DateTime.Now;
        }

        /// <summary>
        /// The enum is not written directly. CurrentStatusAsString writes it under the
        /// CurrentStatus element as its integer text, so Online becomes "1".
        /// </summary>
        [XmlIgnore]
        public ConnectionStatusEnum CurrentStatus { get; set; }

        /// <summary>
        /// Enum.Parse accepts either the number or the member name, so "1" and "Online" both load
        /// as Online. An unknown name or empty text throws during deserialization.
        /// </summary>
        [XmlElement(ElementName = "CurrentStatus")]
        public string CurrentStatusAsString
        {
            get { return ((int)CurrentStatus).ToString(); }
            set { CurrentStatus = (ConnectionStatusEnum)System.Enum.Parse(typeof(ConnectionStatusEnum), value); }
        }

        [XmlElement(ElementName = "USEONLYDEFAULTNAMESPACE")]
        public string UseOnlyDefaultNamespace { get; set; }

        public string ControlCancelTime { get; set; }
        public string TimeLimitCanc { get; set; }

        /// <summary>
        /// A public field, which XmlSerializer still serializes. It starts as an empty list rather
        /// than null.
        /// </summary>
        [XmlArray(ElementName = "TagsToRemove")]
        [XmlArrayItem(ElementName = "tagToRemove")]
        public List<string> TagsToRemove = new List<string>();

        public int TimeZone { get; set; }

        public int TimeZoneEpec { get; set; }

        public bool UseEPECAuthorizationDate { get; set; }

        public bool ChangeStatusToOffline { get; set; }

        public DateTime ChangeStatusToOfflineStart { get; set; }

        public DateTime ChangeStatusToOfflineEnd { get; set; }

        public bool RemoveEventNamespaces { get; set; }

        public int ConnectionOfflineTime { get; set; }

        public string ConnectionCte400 { get; set; }

        public string UseHyphen { get; set; }

        public int ConnectionOfflineDelay { get; set; }

        public int NumberCstatTolerated { get; set; }

    }
}
