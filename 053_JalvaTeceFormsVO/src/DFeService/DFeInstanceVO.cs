/*
 * Describes one DFe service instance with its identifiers, service name, registration flag,
 * configurations and the settings held in XML. The nested settings class defaults to a consult
 * interval of 1 with recap off and leaves the waiting-time attempts null until set.
 */
using System.Collections.Generic;

namespace JalvaTec.eForms.VO.DFeService
{
    public class DFeInstanceVO
    {
        public DFeInstanceVO()
        {
            this.InstanceConfigXml = new XmlDFeInstanceConfigVO();
        }

        public long Id { get; set; }
        public string Name { get; set; }
        
        private string _serviceName = "JalvaTeceFormsDFeService1";
        public string ServiceName
        {
            get { return _serviceName; }
            set { _serviceName = value; }
        }
        public long ControlId { get; set; }
        public bool Registered { get; set; }
        
        /// <summary>
        /// The constructor does not create this list, so it stays null until assigned.
        /// </summary>
        public List<DFeConfigVO> DFeConfigurations { get; set; }

        public XmlDFeInstanceConfigVO InstanceConfigXml { get; set; }

        public class XmlDFeInstanceConfigVO
        {
            public XmlDFeInstanceConfigVO()
            {
                this.DFeConsultInterval = 1;
                this.DFeUseRecap = false;
            }

            public int DFeConsultInterval { get; set; }
            public bool DFeUseRecap { get; set; }
            public int? DFeWaitingTimeAttempts { get; set; }
        }
    }
}
