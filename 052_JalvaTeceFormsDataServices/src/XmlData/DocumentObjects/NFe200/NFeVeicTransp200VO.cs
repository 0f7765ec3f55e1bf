/*
 * Adds nothing to NFeTVeiculo200VO; NFeTransp200VO writes it as the veicTransp element.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System.Xml.Serialization;
   
    public class NFeVeicTransp200VO : NFeTVeiculo200VO
    {
    }
}
