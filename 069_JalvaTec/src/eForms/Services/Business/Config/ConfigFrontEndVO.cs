/*
 * Holds front-end settings: a second-model switch, an integration delay option with a day count,
 * and a list pairing instance ids with the time each was last processed. A new object starts on
 * the first model, with ByTheEndOfTheMonth, 10 days and an empty list.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.VO.Logo;
using JalvaTec.eForms.VO.Util;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JalvaTec.eForms.Services.Business.Config
{
    public class ConfigFrontEndVO
    {
        public ConfigFrontEndVO()
        {
            this.UseFrontEndSecondModel = false;
            this.IntegrationDelayOption = IntegrationDelayOptionEnum.ByTheEndOfTheMonth;
            this.NumberOfDays = 10;
            this.InstanceProcessedList = new List<InstanceProcessed>();
        }
        public bool UseFrontEndSecondModel { get; set; }
        public IntegrationDelayOptionEnum IntegrationDelayOption { get; set; }
        public short NumberOfDays { get; set; }
        public List<InstanceProcessed> InstanceProcessedList { get; set; }
    }

    public class InstanceProcessed
    {
        public long InstanceId { get; set; }
        public DateTime LastProcess { get; set; }
    }
}
