/*
 * Road modal data: one veicTracao and an optional valePed object, repeated CIOT strings, repeated
 * veicReboque entries, and scalar RNTRC and codAgPorto. The two vehicle classes share most fields
 * and the same MDFeProp100VO type for prop; only the traction vehicle has condutor and tpRod.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentActionGenerators;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe100
{
    public class MDFeRodo100VO : XmlDataBaseClass
    {
        /// <summary>
        /// veicTracao and valePed start null and are omitted until assigned, unlike the string
        /// fields.
        /// </summary>
        public MDFeVeicTracao100VO veicTracao;

        public MDFeValePed100VO valePed;

        public string RNTRC = String.Empty;

        /// <summary>
        /// Has XmlIgnore, so it is not written as its own element next to the CIOT list.
        /// </summary>
        [XmlIgnore]
        public string CIOTComplete = String.Empty;

        /// <summary>
        /// Type String makes each item a plain-text CIOT element; a non-string item makes
        /// serialization throw, and an empty list writes no CIOT at all.
        /// </summary>
        [XmlElement(ElementName = "CIOT", Type = typeof(String))]
        public ArrayList CIOT = new ArrayList();

        [XmlElement(ElementName = "veicReboque", Type = typeof(MDFeVeicReboque100VO))]
        public ArrayList veicReboque = new ArrayList();

        public string codAgPorto = String.Empty;
    }

    public class MDFeVeicTracao100VO : XmlDataBaseClass
    {
        public MDFeProp100VO prop;

        public string cInt = String.Empty;

        public string placa =  String.Empty;

        public string tara =  String.Empty;

        public string capKG =  String.Empty;

        public string capM3 =  String.Empty;

        /// <summary>
        /// Holds MDFeCondutor100VO items and writes one condutor element per item.
        /// </summary>
        [XmlElement(ElementName = "condutor", Type = typeof(MDFeCondutor100VO))]
        public ArrayList condutor = new ArrayList();

        public string tpRod =  String.Empty;

        public string tpCar =  String.Empty;

        public string UF =  String.Empty;

        public string RENAVAM =  String.Empty;
    }

    public class MDFeVeicReboque100VO : XmlDataBaseClass
    {
        public MDFeProp100VO prop;

        public string cInt =  String.Empty;

        public string placa =  String.Empty;

        public string tara =  String.Empty;

        public string capKG =  String.Empty;

        public string capM3 =  String.Empty;

        public string tpCar =  String.Empty;

        public string UF =  String.Empty;

        public string RENAVAM =  String.Empty;
    }

    /// <summary>
    /// Wraps the repeated disp elements in one valePed element.
    /// </summary>
    public class MDFeValePed100VO : XmlDataBaseClass
    {
        [XmlElement(ElementName = "disp", Type = typeof(MDFeDisp100VO))]
        public ArrayList disp = new ArrayList();
    }
}
