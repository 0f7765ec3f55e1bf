/*
 * Holds settings for an entry-side job as an XML-serializable object. It covers flags for sending
 * to Cold and to ERP, formulary names and item counts, e-mail and connection ids, event processing
 * with its notification list, CNPJ filtering, consultation of documents not received, and
 * negative-manifestation rules. XmlSerializer calls the constructor before reading elements, so
 * any element missing from the XML keeps the default set there.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using JalvaTec.eForms.New.Core.Model.Util;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Job
{
    #region FieldsEntryConfigXml

    public class FieldsEntryConfigXml
    {
        /// <summary>
        /// Connection ids default to -1 rather than 0, and IntegrateCancelEventAsProcCanc starts
        /// true, so XML without those elements still yields these values. Every other member keeps
        /// its type default.
        /// </summary>
        public FieldsEntryConfigXml()
        {
            EventInputConnectionId = -1;
            SvcSpConnectionId = -1;
            SvcRsConnectionId = -1;
            IntegrateCancelEventAsProcCanc = true;
            UFDestConsult = 0;
        }

        public bool SendImmediatelyToCold { get; set; }
        public string ConfirmationERPDirectory { get; set; }
        public bool SendImmediatelyToERP { get; set; }
        public bool SendConfirmationToColdByERP { get; set; }
        public bool ExclusiveConfirmationByERP { get; set; }
        public bool ReplaceSemicolon { get; set; }
        public string Formulary1 { get; set; }
        public string Formulary2 { get; set; }
        public int QtyItemsFormulary1 { get; set; }
        public int QtyItemsFormulary2 { get; set; }
        public int EmailAccount { get; set; }
        public int NFeColdConnectionID { get; set; }
        public int CTeColdConnectionID { get; set; }
        public bool ProcessEvents { get; set; }
        public int EventsNotificationsEmailAccountId { get; set; }
        public List<Notification> EventsNotifications { get; set; }

        public bool ValidateReceivedDocuments { get; set; }
        /// <summary>
        /// Serialized as a CNPJList element with one CNPJ child per string. The list is not created
        /// here, so it is null until it is assigned or deserialization fills it.
        /// </summary>
        [XmlArray(ElementName = "CNPJList")]
        [XmlArrayItem(ElementName = "CNPJ")]
        public List<string> CnpjList { get; set; }
        public bool FilterDocumentsByCnpj { get; set; }
        public int SharedEmailAccountId { get; set; }

        public bool IntegrateCancelEventAsProcCanc { get; set; }
        public long SvcRsConnectionId { get; set; }
        public long SvcSpConnectionId { get; set; }
        public long EventInputConnectionId { get; set; }

        public bool ConsultNotReceivedDocuments { get; set; }
        /// <summary>
        /// Follows the CnpjList pattern: a ConsultConnections element with ConnectionID children
        /// holding long values, null unless set.
        /// </summary>
        [XmlArray(ElementName = "ConsultConnections")]
        [XmlArrayItem(ElementName = "ConnectionID")]
        public List<long> ConsultConnections { get; set; }
        public int ConsultInterval { get; set; }
        public int UFDestConsult { get; set; }
        public int DownloadInterval { get; set; }

        public bool DoNotGenerateNegativeManifestationForRefundDocument { get; set; }

        public bool UseCFOPCombinationForNegativeManifestation { get; set; }

        /// <summary>
        /// This is the only collection initialized at construction, so a new instance has an empty
        /// list here rather than null.
        /// </summary>
        public List<KeyValuePair<string, string>> CFOPCombinations { get; set; } = new List<KeyValuePair<string, string>>();
    }

    /// <summary>
    /// One entry of EventsNotifications. It has no defaults, so BodySubjectID is 0 and the strings
    /// are null unless set.
    /// </summary>
    public class Notification
    {
        public string EventType { get; set; }
        public string Dest { get; set; }
        public int BodySubjectID { get; set; }
    }

    #endregion
}
