/*
 * Holds the settings shared by entry jobs on top of TorrelioJobVO. The constructor sets both B2B
 * ids to InitField.iNumberOpt, TimeOutEvents to 30 and FileSize to 500; every other property keeps
 * its type default, so references such as Integration, ProcessManager and B2BEmailAccount start
 * null.
 */
using System;
using JalvaTec.eForms.Services.Business.ADe;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.Services.Business.Integration;
using JalvaTec.eForms.VO.Connection.InputConnection;
using JalvaTec.eForms.VO.EntryExecutor;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.Email;
using JalvaTec.eForms.VO.EntryDestConsult.DFeConsult;
using System.Xml.Serialization;
using JalvaTec.eForms.VO.ExportFileFormat;

namespace JalvaTec.eForms.Services.Business.TorrelioJob
{
    public class TorrelioEntryJobVO : TorrelioJobVO
    {
        public TorrelioEntryJobVO()
        {
            B2BBodySubjectId = InitField.iNumberOpt;
            B2BEmailAccountId = InitField.iNumberOpt;
            TimeOutEvents = 30;
            FileSize = 500;
        }
                
        public int FileSize { get; set; }

        public int TimeOutEvents { get; set; }

        public bool IgnoreAccessKeyChanges { get; set; }

        public InputConnectionVO InputConnectionToERPFiles { get; set; }

        public bool ProcessEvents { get; set; }

        public EntryJobProcessManager ProcessManager { get; set; }

        public AbstractIntegrationVO Integration { get; set; }

        public string FileIntegration { get; set; }

        public EntryExecutorVO EntryExecutor { get; set; }

        public bool UseErrorIntegration { get; set; }

		public string PathInvalidEntry { get; set; }

		/// <summary>
		/// Only this id is set by the constructor; B2BEmailAccount is a separate property and is
		/// not filled from it here.
		/// </summary>
		public int B2BEmailAccountId { get; set; }

		public EmailAccountVO B2BEmailAccount { get; set; }

		public int B2BBodySubjectId { get; set; }

		public bool DFeConsultNotReceivedDocuments { get; set; }

		public DFeConsultKindEnum DFeConsultKind { get; set; }

		/// <summary>
		/// Starts at DateTime.MinValue because the constructor leaves it unset.
		/// </summary>
		public DateTime AuthDateDFeConsult { get; set; }

		public ADeQueues ADeQueues { get; set; }

        public ExportFileFormatVO ExportFileFormat { get; set; }
    }
}
