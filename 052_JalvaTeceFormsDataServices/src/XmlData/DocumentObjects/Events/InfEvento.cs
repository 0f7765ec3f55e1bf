/*
 * Empty base for event info; XmlInclude lets the serializer handle NFeInfEvento and MDFeInfEvento
 * wherever a member is declared as InfEvento.
 */
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.MDFe;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events
{
    [XmlInclude(typeof(NFeInfEvento))]
    [XmlInclude(typeof(MDFeInfEvento))]
    public class InfEvento
    {
    }
}
