/*
 * Typed view over FormularyDefault. Mapper, ColdConnection and TorrelioJob read and write the base
 * class's object-typed MapperObj, ColdConnectionObj and JobObj. Reads use as, so a stored object
 * of another type comes back null instead of throwing. All three properties are excluded from XML,
 * and the last two also from JSON.
 */
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace JalvaTec.eForms.VO.Formulary
{
    public class FormularyVO : FormularyDefault
    {
        [XmlIgnoreAttribute()]
        public MapperVO Mapper
        {
            get { return MapperObj as MapperVO; }
            set { MapperObj = value; }
        }

        [XmlIgnoreAttribute()]
        [JsonIgnoreAttribute()]
        public OutputConnectionVO ColdConnection
        {
            get { return ColdConnectionObj as OutputConnectionVO; }
            set { ColdConnectionObj = value; }
        }

        [XmlIgnoreAttribute()]
        [JsonIgnoreAttribute()]
        public TorrelioJobVO TorrelioJob
        {
            get { return JobObj as TorrelioJobVO; }
            set { JobObj = value; }
        }
    }
}
