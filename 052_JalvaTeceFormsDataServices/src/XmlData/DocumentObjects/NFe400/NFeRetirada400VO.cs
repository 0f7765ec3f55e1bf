/*
 * Inherits all fields from NFeTLocal400VO, sharing them with NFeEntrega400VO.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeRetirada400VO : NFeTLocal400VO
    {
    }
}
