/*
 * Inherits NFeTVeiculo400VO unchanged; NFeTransp400VO holds one as veicTransp.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeVeicTransp400VO : NFeTVeiculo400VO
    {
    }
}
