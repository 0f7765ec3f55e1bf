/*
 * Holds the settings shared by electronic-document Torrelio jobs, extending TorrelioJobVO with
 * flags and values for sending, validation, contingency, B2B e-mail and integration output. It is
 * a plain property bag. The constructor seeds a handful of defaults, and every other member keeps
 * its type default until a caller assigns it. The CTe and MDFe job objects derive from it, and
 * their constructors run after this one, so the values set here reach them unless they overwrite
 * them.
 */
using System.Collections.Generic;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.Services.Business.Integration;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Email;

namespace JalvaTec.Services.Business.TorrelioJob
{
    public class TORRELIOEletronicJobVO : TorrelioJobVO
    {
        public TORRELIOEletronicJobVO() : base()
        {
            // Only these properties get explicit defaults here. SendTimeout, EPECTimeout and the
            // remaining bools stay 0 or false, and object-typed members such as Integration,
            // B2BEmailAccount and the field collections stay null.
            this.ReturnReceiptTimeout = 0;
            this.ETimeOut = 30;
            this.FileIntegration = eForms.VO.Util.InitField.iTextOpt;
            this.FileSize = 500;
            this.Grouped = false;
            // B2BEmailAccountId and B2BEmailAccount are independent properties, so assigning one
            // does not fill or check the other.
            this.B2BEmailAccountId = -1;
            this.HandleResentDocumentAsStatusFinalIntegration = true;
            this.SimplifiedHeader = true;
            this.ProcessB2BInContingency = false;
            // Starting with an empty list lets callers add CNPJs without a null check, and a
            // subclass that assigns a new list replaces this one.
            this.DFeCNPJs = new List<string>();
        }

        /// <summary>
        /// TorrelioCteJobVO's own DFeCNPJs forwards to this one, so a CTe job object carries a
        /// single list.
        /// </summary>
        public List<string> DFeCNPJs { get; set; }
        public bool SimplifiedHeader { get; set; }
        public bool SendB2BOneToOne { get; set; }
        public bool GenerateErrorIntegrationOnSchemaFail { get; set; }
        public bool IgnoreAccessKeyChanges { get; set; }
        public bool SequentialPrint { get; set; }        
        public FormatFields FormatFieldsCollection { get; set; }
        public bool AutomateNullifyNormal { get; set; }
        public bool AutomateCanInu { get; set; }
        public bool AutomateContingencyDocumentsGenerationSend { get; set; }
        public bool AutomateContingencyDocumentsGenerationReturn { get; set; }
        public bool ReuseSerieAndNDocNormal { get; set; }        
        public int SendTimeout { get; set; }
        public int EPECTimeout { get; set; }
        public bool GenerateErrorIntegration { get; set; }
        public bool SendOtherDocumentsWithPDF { get; set; }

        public bool SendPDFWithXML { get; set; }
        public ClearableFields ClearableFieldsCollection { get; set; }
        public bool ValidateDocumentsBeforeSend { get; set; }
        public bool ValidateSchemasDocumentsBeforeSend { get; set; }
        public bool GenerateDateHour { get; set; }
        public bool DontModifyInfCpl { get; set; }
        public bool ValidateUFBeforeSend { get; set; }
        public AbstractIntegrationVO Integration { get; set; }
        public bool Grouped { get; set; }
        public int FileSize { get; set; }
        public string FileIntegration { get; set; }
        public int ETimeOut { get; set; }
        public int ReturnReceiptTimeout { get; set; }
        /// <summary>
        /// Nothing here keeps this flag and HandleResentDocumentAsStatusFinalIntegration exclusive.
        /// The constructor turns on only the latter, so both can be true if a caller sets this one.
        /// </summary>
        public bool HandleResentDocumentAsReprint { get; set; }
        public bool HandleResentDocumentAsStatusFinalIntegration { get; set; }
        public bool SendPdfB2bShortName { get; set; }
        public bool SearchAutomaticallyB2BForCancel { get; set; }
        public bool UseB2BLegacyDefaultName { get; set; }
        public bool UseEmailDestForSendB2B { get; set; }
        public bool RemotePrintPackageGenerated { get; set; }
        public int B2BEmailAccountId { get; set; }
        public EmailAccountVO B2BEmailAccount { get; set; }
        public bool UpdateHourOnDhEmiForEpec { get; set; }
        public bool AlwaysWaitReceptionTime { get; set; }
        public bool IntegrateSubWhenAuthorizeOrForbidContingency { get; set; }
        public bool ProcessB2BInContingency { get; set; }

        public bool UseDirectPrintConfigFromOutputConn { get; set; }

        public bool IntegrateProc { get; set; }
        public bool IntegrateProcEvt { get; set; }

        public bool SearchAutomaticallyB2BForCCe { get; set; }

        public string ContingencyJustification { get; set; }
    }
}
