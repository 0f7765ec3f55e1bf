/*
 * Inherits every field from NFeTLocal400VO and adds none.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeEntrega400VO : NFeTLocal400VO
    {
    }
}
