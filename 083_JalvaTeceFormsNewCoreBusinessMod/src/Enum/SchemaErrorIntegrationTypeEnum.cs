/*
 * Selects text or XML form; XmlEnum makes XML serialization write "0" or "1".
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    public enum SchemaErrorIntegrationTypeEnum
    {
        [XmlEnum("0")]
        Text = 0,

        [XmlEnum("1")]
        Xml = 1
    }
}
