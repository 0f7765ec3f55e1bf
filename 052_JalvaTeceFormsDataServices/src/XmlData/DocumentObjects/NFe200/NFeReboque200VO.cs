/*
 * Vehicle record that adds no fields to NFeTVeiculo200VO; NFeTransp200VO writes each instance as a
 * reboque element.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System.Xml.Serialization;
   
    public class NFeReboque200VO : NFeTVeiculo200VO
    {
    }
}
