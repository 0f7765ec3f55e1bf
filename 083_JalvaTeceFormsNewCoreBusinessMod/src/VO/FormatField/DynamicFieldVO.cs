/*
 * Stores a named dynamic-field definition whose Xml text and Config object are two views of the
 * same data. Reading Xml serializes Config without namespaces, and writing Xml replaces Config
 * with a newly deserialized object.
 */
using JalvaTec.eForms.New.Core.Model.Util;
using JalvaTec.eForms.New.Core.VO;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.FormatField
{
    /// <summary>
    /// Classe com os dados de um campo dinâmico.
    /// </summary>
    public class DynamicFieldVO : Entity
    {
        public DynamicFieldVO()
        {
            // Gives a new instance an empty Config, so reading Xml has an object to serialize.
            Config = new DynamicFieldsXmlConfig();
        }
    
        public virtual string Name { get; set; }

        public virtual DynamicFieldsXmlConfig Config { get; set; }

        public virtual string Xml 
        {
            get 
            {
                return SerializeHelper.SerializeWithoutNamespace(Config);
            } 
            set
            {
                Config = (DynamicFieldsXmlConfig) SerializeHelper.Deserialize(value, typeof(DynamicFieldsXmlConfig));
            }
        }
    }
}
