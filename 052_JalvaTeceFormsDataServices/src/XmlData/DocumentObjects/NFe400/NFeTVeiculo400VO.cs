/*
 * Base for NFeVeicTransp400VO and NFeReboque400VO, so edits here change both. placa, UF and RNTC
 * start empty.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeTVeiculo400VO : XmlDataBaseClass
    {
        public string placa = string.Empty;
        public string UF = string.Empty;
        public string RNTC = string.Empty;
    }
}
