using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    /// <summary>
    /// These fields have no initializer and stay null when not set, so they are left out of the
    /// serialized output instead of appearing as empty elements.
    /// </summary>
    public class NFeInfNFeSupl400VO : XmlDataBaseClass
    {
        /// <summary>
        /// QR Code da NFC-e.
        /// </summary>
        public string qrCode;

        public string urlChave;
    }
}
