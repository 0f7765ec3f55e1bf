/*
 * Inherits NFeTVeiculo400VO unchanged; NFeTransp400VO's reboque list expects this type.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeReboque400VO : NFeTVeiculo400VO
    {
    }
}
