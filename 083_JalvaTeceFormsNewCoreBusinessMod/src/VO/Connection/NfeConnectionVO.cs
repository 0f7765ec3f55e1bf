/*
 * NFe output connection built like the CTe one. It pairs each operation string with a CabVersion
 * string and keeps a NfeConnectionConfigXmlVO that ConfigXml converts to and from text through
 * SerializeHelper. ConnectionType is set to NFe at construction.
 */
using System.Linq;
using JalvaTec.eForms.New.Core.Model.Util;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Util;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Connection
{
    public class NfeConnectionVO : EletronicOutputConnectionVO
    {

        public NfeConnectionVO()
        {
            this.ConnectionType = OutputConnectionType.NFe;
        }

        /// <summary>
        /// Null or empty text yields a fresh config. Any other text is deserialized and replaces
        /// the current object, so earlier changes to ConfigXmlObject are lost.
        /// </summary>
        public virtual string ConfigXml
        {
            get { return SerializeHelper.Serialize(ConfigXmlObject); }
            set
            {
                if (string.IsNullOrEmpty(value))
                    ConfigXmlObject = new NfeConnectionConfigXmlVO();
                else
                    ConfigXmlObject = (NfeConnectionConfigXmlVO)SerializeHelper.Deserialize(value, typeof(NfeConnectionConfigXmlVO));
            }
        }

        public virtual NfeConnectionConfigXmlVO ConfigXmlObject { get; set; }

        public virtual string NfeEvent { get; set; }

        public virtual string CabVersionEvent { get; set; }

        public virtual string NfeReceipt { get; set; }

        public virtual string CabVersionReceipt { get; set; }

        public virtual string NfeRegress { get; set; }

        public virtual string CabVersionRegress { get; set; }

        public virtual string NfeCanceling { get; set; }

        public virtual string CabVersionCanceling { get; set; }

        public virtual string NfeConsultation { get; set; }

        public virtual string CabVersionConsultation { get; set; }

        public virtual string NfeNullify { get; set; }

        public virtual string CabVersionNullify { get; set; }

        public virtual string NfeStatus { get; set; }

        public virtual string CabVersionStatus { get; set; }

        /// <summary>
        /// True as soon as any supported event's Code IsIn the four listed codes. An empty event
        /// list gives false. A null ConfigXmlObject makes the call throw rather than return false.
        /// </summary>
        public virtual bool SupportsAnyDestManifestationEvent()
        {
            return this.ConfigXmlObject.Fields.SuportedEvents
                .Select(x => x.Code.IsIn(210200, 210210, 210220, 210240))
                .Any(x => x);
        }
    }
}
