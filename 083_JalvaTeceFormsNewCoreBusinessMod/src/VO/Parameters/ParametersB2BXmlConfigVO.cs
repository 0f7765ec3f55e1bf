/*
 * Holds B2B service settings under root ConfigB2BVO. A boolean and a TimeSpan are exposed as typed
 * properties marked XmlIgnore. They are stored through string properties, which are the ones
 * written to XML.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Parameters
{
    [XmlRoot(ElementName = "ConfigB2BVO")]
    public class ParametersB2BXmlConfigVO
    {
        #region Atributos

        public int EmailAccountId { get; set; }

        [XmlIgnore]
        public bool B2bServiceAlwaysExecute
        {
            // Convert.ToBoolean accepts True or False text in any case. A null string gives false,
            // and any other text throws FormatException.
            get { return Convert.ToBoolean(this.B2bServiceAlwaysExecuteString); }
            set { this.B2bServiceAlwaysExecuteString = value.ToString(); }
        }

        [XmlElement(ElementName = "B2bServiceAlwaysExecute")]
        public string B2bServiceAlwaysExecuteString { get; set; }

        [XmlIgnore]
        public TimeSpan B2bServiceTimeStart
        {
            // TimeSpan.Parse throws on null or malformed text. The constructor's 12-hour value
            // round-trips through the string 12:00:00.
            get { return TimeSpan.Parse(B2bServiceTimeStartString); }
            set { B2bServiceTimeStartString = value.ToString(); }
        }

        [XmlElement(ElementName = "B2bServiceTimeStart")]
        public string B2bServiceTimeStartString { get; set; }

        public int B2bServiceExecutionTime { get; set; }

        [XmlArray("Errors")]
        [XmlArrayItem("ErrorMessage")]
        public List<string> Errors { get; set; }

        public int AttemptSendInterval { get; set; }

        #endregion

        #region

        /// <summary>
        /// The typed setters run here, so both backing strings are filled and a fresh instance
        /// reads back without a parse error.
        /// </summary>
        public ParametersB2BXmlConfigVO()
        {
            EmailAccountId = -1;
            Errors = new List<string>();
            AttemptSendInterval = 2;
            B2bServiceExecutionTime = 60;
            B2bServiceAlwaysExecute = true;
            B2bServiceTimeStart = new TimeSpan(12, 0, 0);
        }

        #endregion
    }
}
