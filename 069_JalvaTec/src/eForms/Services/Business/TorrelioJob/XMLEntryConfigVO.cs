/*
 * Base set of XML entry options, plus two plain notification types. The constructor starts
 * DontIntegrateVTotTrib and IntegrateCancelEventAsProcCanc as true and creates CnpjList,
 * CnpjBlockList and an EventsNotifications whose own list comes from its initializer, so a new
 * config has no null collections. Every other assignment there restates the false or 0 default,
 * and properties it does not touch, such as ConfirmationERPDirectory, IntegrateProcEvt and
 * BlockDocumentsDuplicate, keep their defaults too.
 */
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using JalvaTec.Services.Business.Email;
using JalvaTec.eForms.Services.Business.TorrelioJob;

namespace JalvaTec.eForms.Services.Business.TorrelioJob
{
	public class XMLEntryConfigVO
	{
		public XMLEntryConfigVO()
		{
			DontIntegrateVTotTrib = true;
            IntegrateCancelEventAsProcCanc = true;
            SharedEmailAccountId = 0;
            ValidateReceivedDocuments = false;
            EventsNotifications = new EventsNotifications();
            FilterDocumentsByCnpj = false;
            CnpjList = new List<string>();
            CnpjBlockList = new List<string>();
            EventsNotificationsEmailAccountId = 0;
            SendConfirmationToColdByERP = false;
            SendImmediatelyToERP = false;
            SendImmediatelyToCold = false;
            ReplaceSemicolon = false;
            EmailAccount = 0;
            IgnoreCstat217 = false;
            IgnoreDigestValueValidation = false;
            ValidateByEmitCNPJ = false;
            BlockByEmitCNPJ = false;
            AmbientKind = 0;
            NotProcessDocumentsTransference = false;
            DontValidateDocumentOnSefaz = false;
            ValidateContent = false;
            ValidateCnpjOutsource = false;
            DFeForDocumentsReceivedByEmail = false;
		}

		public bool ValidateCnpjOutsource { get; set; }

		public int EmailAccount { get; set; }

		public bool ReplaceSemicolon { get; set; }

		public bool SendImmediatelyToCold { get; set; }

		public bool SendImmediatelyToERP { get; set; }

		public bool SendConfirmationToColdByERP { get; set; }

		public string ConfirmationERPDirectory { get; set; }

		public int EventsNotificationsEmailAccountId { get; set; }

		/// <summary>
		/// Starts empty; FilterDocumentsByCnpj is a separate flag that also starts false.
		/// </summary>
		public List<string> CnpjList { get; set; }

        public List<string> CnpjBlockList { get; set; }

        public bool FilterDocumentsByCnpj { get; set; }

        public EventsNotifications EventsNotifications { get; set; }

        public bool ValidateReceivedDocuments { get; set; }

        public int SharedEmailAccountId { get; set; }

        public bool IntegrateCancelEventAsProcCanc { get; set; }

        public bool IntegrateProcEvt { get; set; }

        public bool DontIntegrateVTotTrib { get; set; }

		public bool ProcessForbiddenDocuments { get; set; }

		public bool IgnoreCstat217 { get; set; }

        public bool IgnoreDigestValueValidation { get; set; }

        public bool ValidateByEmitCNPJ { get; set; }
		
		public bool BlockByEmitCNPJ { get; set; }

		public int AmbientKind { get; set; }

		public bool NotProcessDocumentsTransference { get; set; }

		public bool DontValidateDocumentOnSefaz { get; set; }

		public bool ValidateContent { get; set; }

		public bool DontIntegrateTransferDocuments { get; set; }

		public bool DontInsertColdTransferDocuments { get; set; }

		public bool BlockDocumentsDuplicate { get; set; }

		public bool DontBlockSimultaneousEvent { get; set; }
		public bool DFeForDocumentsReceivedByEmail { get; set; }
	}

    /// <summary>
    /// Plain public fields with no constructor, so EventType and Dest start null and BodySubjectID
    /// starts at 0.
    /// </summary>
    public class Notifications
	{
        public string EventType;

        public string Dest;
        
        public int BodySubjectID;
    }

    /// <summary>
    /// Wraps a list of Notifications; the field initializer makes that list empty, not null, on
    /// each new instance.
    /// </summary>
    public class EventsNotifications
	{
        public List<Notifications> notifications = new List<Notifications>();
    }
}
