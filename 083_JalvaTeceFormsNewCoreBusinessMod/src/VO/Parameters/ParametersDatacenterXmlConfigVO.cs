/*
 * Reuses ParametersDatabaseVO unchanged, serialized under the root element ConfigDatacenterVO.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Parameters
{
    [XmlRoot("ConfigDatacenterVO")]
    public class ParametersDatacenterXmlConfigVO : ParametersDatabaseVO
    {
    }
}
