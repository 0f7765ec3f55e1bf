/*
 * Holds the database connection list for XML serialization, with each entry written as a repeated
 * DataBaseConnection element and no wrapping element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JalvaTec.eForms.VO.Connection
{
    public class ConfigDataBaseConnectionsVO
    {
        public ConfigDataBaseConnectionsVO()
        {
            this.Connections = new List<DataBaseConnectionVO>();
        }

        [XmlElement("DataBaseConnection")]
        public List<DataBaseConnectionVO> Connections { get; set; }					
    }
}
