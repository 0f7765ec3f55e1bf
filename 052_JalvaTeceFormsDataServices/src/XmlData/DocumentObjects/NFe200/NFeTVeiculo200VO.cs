/*
 * Base vehicle record for NFeVeicTransp200VO and NFeReboque200VO. Both inherit its three fields
 * unchanged, so both write the same children.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeTVeiculo200VO : XmlDataBaseClass
    {
        public string placa = String.Empty;
        public string UF = String.Empty;
        public string RNTC = String.Empty;
    }
}
