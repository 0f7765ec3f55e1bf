/*
 * Generic parameters record that keeps a typed settings object and stores it as XML through
 * ParametersXml; ParametersADeVO binds it to the ADe settings type.
 */
using JalvaTec.eForms.New.Core.Model.Util;
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Parameters
{
    /// <summary>
    /// Abstract Model of <T> ParametersVO as XML
    /// </summary>
    public class AbstractParametersVO<T> : ParametersVO
    {
        public AbstractParametersVO()
        {
            // Activator.CreateInstance<T> needs a public parameterless constructor on T, so the
            // XML view has an object to serialize from the start.
            this.XmlObject = Activator.CreateInstance<T>();
        }
        
        /// <summary>
        /// XML manipulated as persistence
        /// </summary>
        public virtual string ParametersXml
        {
            get
            {
                // Serialized anew from the current XmlObject on every read.
                return SerializeHelper.SerializeWithoutXmlReader(this.XmlObject);
            }
            set
            {
                this.XmlObject = (T)SerializeHelper.Deserialize(value, typeof(T));
            }
        }

        public virtual T XmlObject { get; set; }
    }

    /// <summary>
    /// ParametersAdeVO
    /// </summary>
    public class ParametersADeVO : AbstractParametersVO<ParametersADeXmlConfigVO>
    {
    }
}
