/*
 * Serves as the shared base for the detEvento bodies, so one field can hold any of the listed
 * event types.
 */
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTe;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTeSimp
{ 
	/// <summary>
	/// Every derived type must be listed here; otherwise XmlSerializer throws when it meets an
	/// unlisted subtype in a base-typed field.
	/// </summary>
	[XmlInclude(typeof(DetEventoCTeCancelamentoVO))]
	[XmlInclude(typeof(DetEventoCTeCCeVO))]
	[XmlInclude(typeof(DetEventoCTeRegMultimodalVO))]
	[XmlInclude(typeof(DetEventoCTeEvPrestDesacordoVO))]
	[XmlInclude(typeof(DetEventoCTeEvCancPrestDesacordoVO))]
	[XmlInclude(typeof(DetEventoCTeGTVCCeVO))]
    [XmlInclude(typeof(DetEventoCTeCEVO))]
    [XmlInclude(typeof(DetEventoCTeCancCEVO))]
    [XmlInclude(typeof(DetEventoCTeEvIECTeVO))]
    [XmlInclude(typeof(DetEventoCTeEvCancIECTeVO))]
    public class CTeDetEventoVO
    {
        /// <summary>
        /// XmlIgnore keeps this out of the XML, and none of the derived classes shown here override
        /// it.
        /// </summary>
        [XmlIgnore]
        public virtual string Kind
        {
            get
            {
                return "DetEvento";
            }
        }
    }
}
