/*
 * Way output connection whose settings live in a WayConnectionConfigXmlVO, exposed as XML text
 * through XmlData. ConnectionType is set to Way at construction.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Model.Util;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Connection
{
    public class WayConnectionVO : OutputConnectionVO
    {
        public WayConnectionVO()
        {
            this.ConnectionType = OutputConnectionType.Way;
        }

        /// <summary>
        /// Unlike the NFe and CTe connections, the setter has no empty-text branch: the value goes
        /// straight to SerializeHelper.Deserialize.
        /// </summary>
        public virtual string XmlData
        {
            get { return SerializeHelper.Serialize(this.XmlDataConfig); }
            set
            {
                this.XmlDataConfig = (WayConnectionConfigXmlVO)SerializeHelper.Deserialize(value, typeof(WayConnectionConfigXmlVO));
            }
        }

        /// <summary>
        /// Scans WayFields in order and returns the first field whose FieldType is PrintSequence,
        /// or null when none matches.
        /// </summary>
        public virtual TORRELIOWayFieldVO GetSequenceField()
        {
            foreach(TORRELIOWayFieldVO item in this.XmlDataConfig.WayFields)
            {
                if (item.FieldType == WayFieldType.PrintSequence)
                    return item;
            }
            return null;
        }

        public virtual WayConnectionConfigXmlVO XmlDataConfig { get; set; }
    }
}
