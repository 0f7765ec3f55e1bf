/*
 * Builds comma-separated lists of ProcessorEnum codes and uses them to read pending process rows
 * from TBPROCESS. Both readers join each process to its process data, the access key of its log
 * document, and the highest EVENTID per PROCESSDATAID, TPEVENTO and NSEQ from TBEVENT.
 * GetPendingProcess filters by one status, a code list chosen by the events flag, and the given
 * job ids, while GetPendingProcessByExecutor filters by fixed statuses and kinds, a starting
 * PROCESSID and the job's THREADID. Each returned row becomes a NewProcessVO through FillProcess,
 * and the list then goes through DeCompressProcessList. The queries use the dbConnection,
 * dbTransaction and dbProvider members of the class, so a connection must be in place before any
 * of them is called.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Utilities;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;

namespace JalvaTec.Services.DAO.Core
{
	public abstract partial class AbstractProcessDAOImpl : AbstractDAOImpl, IProcessDAO, IDatabaseDAO
	{
        /// <summary>
        /// Returns the codes as one string with no trailing comma, such as "a,b,c", so it can be
        /// placed straight into a SQL IN (...) list. The list is rebuilt on every call.
        /// </summary>
        protected string GetEntryProcessTypes()
		{
            // Each member becomes text through GetHashCode. For an int-backed enum this gives its
            // numeric value. Every item except the last is followed by a comma, so the joined
            // string needs no trimming.
            string entryProcessTypes = ProcessorEnum.EntryAuthConfirm.GetHashCode().ToString() + "," +
				ProcessorEnum.EntryColdNFeCteAuthSend.GetHashCode().ToString() + "," +
				ProcessorEnum.EntryColdMDFeAuthSend.GetHashCode().ToString() + "," +
				ProcessorEnum.EntryColdCancSend.GetHashCode().ToString() + "," +
				ProcessorEnum.EntryERPIntegrationProc.GetHashCode().ToString() + "," +
				ProcessorEnum.EntryERPIntegrationProcCanc.GetHashCode().ToString() + "," +
				ProcessorEnum.EntryERPIntegrationReject.GetHashCode().ToString() + "," +
				ProcessorEnum.EntryERPIntegrationRejectRule22.GetHashCode().ToString() + "," +
				ProcessorEnum.EntryERPIntegrationRejectRule24.GetHashCode().ToString() + "," +
				ProcessorEnum.EntryERPIntegrationRejectRule27.GetHashCode().ToString() + "," +
				ProcessorEnum.EntryERPIntegrationRejectRule37.GetHashCode().ToString() + "," +
				ProcessorEnum.EntryERPIntegrationRejectRule38.GetHashCode().ToString() + "," +
				ProcessorEnum.EntryERPIntegrationRejectRule39.GetHashCode().ToString() + "," +
				ProcessorEnum.EntryProcCancCTe.GetHashCode().ToString() + "," +
				ProcessorEnum.EntryProcCancNFe.GetHashCode().ToString() + "," +
				ProcessorEnum.EntryProcCTe.GetHashCode().ToString() + "," +
				ProcessorEnum.EntryProcCTeSimp.GetHashCode().ToString() + "," +
				ProcessorEnum.EntryProcCTeOS.GetHashCode().ToString() + "," +
				ProcessorEnum.EntryProcNFe.GetHashCode().ToString() + "," +
				ProcessorEnum.EntrySearchEventsNFe.GetHashCode().ToString() + "," +
				ProcessorEnum.EntrySearchEventsCTe.GetHashCode().ToString() + "," +
				ProcessorEnum.EntrySearchEventsCTeOS.GetHashCode().ToString() + "," +
				ProcessorEnum.EntryIntegrationEvent.GetHashCode().ToString() + "," +
				ProcessorEnum.EntryIntegrationEventAsProcCanc.GetHashCode().ToString() + "," +
				ProcessorEnum.EntryCTeIntegrationEvent.GetHashCode().ToString() + "," +
				ProcessorEnum.EntryCTeIntegrationEventAsProcCanc.GetHashCode().ToString() + "," +
				ProcessorEnum.EntryColdSendEvent.GetHashCode().ToString() + "," +
				ProcessorEnum.NFeOperationConfirmEvent.GetHashCode().ToString() + "," +
				ProcessorEnum.NFeOperationKnowledgeEvent.GetHashCode().ToString() + "," +
				ProcessorEnum.NFeOperationNotConfirmedEvent.GetHashCode().ToString() + "," +
				ProcessorEnum.NFeOperationUnknownEvent.GetHashCode().ToString() + "," +
				ProcessorEnum.CTeServiceDeliveryInDisagreementEvent.GetHashCode().ToString() + "," +
				ProcessorEnum.CTeCancelServiceDeliveryInDisagreementEvent.GetHashCode().ToString() + "," +
				ProcessorEnum.CTeInsuccessEvent.GetHashCode().ToString() + "," +
				ProcessorEnum.CTeCancelInsuccessEvent.GetHashCode().ToString() + "," +
				ProcessorEnum.CTePaymentLinkEvent.GetHashCode().ToString() + "," +
				ProcessorEnum.CTeCancelPaymentLinkEvent.GetHashCode().ToString() + "," +
				ProcessorEnum.NFeConsult.GetHashCode().ToString() + "," +
				ProcessorEnum.CTeConsult.GetHashCode().ToString() + "," +
				ProcessorEnum.RegistryEvent.GetHashCode().ToString() + "," +
				ProcessorEnum.Registry.GetHashCode().ToString() + "," +
				//Regras do ajuste 110
				ProcessorEnum.IntegrationLicenseRejectRule110.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationLicenseRejectRule56.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationLicenseRejectRule159.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationLicenseRejectRule160.GetHashCode().ToString() + "," +

				//Regras de integração de evento
				ProcessorEnum.IntegrationEventRule3.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationEventRule15.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationEventRule16.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationEventRule18.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationEventRule22.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationEventRule27.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationEventRule28.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationEventRule29.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationEventRule32.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationEventRule33.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationEventRule39.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationEventRule35.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationEventSpecificCStat.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationEventSpecificCStatForCanInu.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationEventFromEventProcessRetXml.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationEventFromEventProcessProcXml.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationSendFromSendProcessRetXml.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationEventRule38.GetHashCode().ToString() + "," +
				ProcessorEnum.EntrySendAuditorNFeProcNFe.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationAuditorNFeRejection.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationAuditorNFeReturn.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationSendForbidden.GetHashCode().ToString() + "," +
				ProcessorEnum.EntrySendADe.GetHashCode().ToString() + "," +
				ProcessorEnum.EntryConsultADe.GetHashCode().ToString() + "," +
				ProcessorEnum.EntryReturnADe.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationADeRejection.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationSendRejectedByADe.GetHashCode().ToString() + "," +

				// Forms NFeSend
				ProcessorEnum.EntryFormsNFeSend.GetHashCode().ToString() + "," +
				ProcessorEnum.MDFeOperationConfirmEvent.GetHashCode().ToString() + "," +
				ProcessorEnum.MDFeConsult.GetHashCode().ToString() + "," +
				ProcessorEnum.NFePresumedCreditAppropriationEvent.GetHashCode().ToString() + "," +
				ProcessorEnum.NFeLossOrTheftByAcquirerEvent.GetHashCode().ToString() + "," +
				ProcessorEnum.NFeDebitAcceptanceByCreditNoteEvent.GetHashCode().ToString() + "," +
				ProcessorEnum.NFeItemImmobilizationEvent.GetHashCode().ToString() + "," +
				ProcessorEnum.NFeFuelCreditAppropriationEvent.GetHashCode().ToString() + "," +
				ProcessorEnum.NFeDependentActivityCreditAppropriationEvent.GetHashCode().ToString() + "," +
				ProcessorEnum.NFeIBSTransferEvent.GetHashCode().ToString() + "," +
				ProcessorEnum.NFeCBSTransferEvent.GetHashCode().ToString() + "," +
				ProcessorEnum.NFeGenericCancellationEvent.GetHashCode().ToString() + "," +
				ProcessorEnum.NFePaymentLinkEvent.GetHashCode().ToString();

			// The result is plain digits and commas built from enum members, not from caller
			// input.
			return entryProcessTypes;
		}

		/// <summary>
		/// Returns up to 500 processes in NotProcessed status whose JOBID is one of lstJobs and
		/// whose KIND is in the list picked by the events flag. They come back in ascending
		/// PROCESSID order after FillProcess and DeCompressProcessList. lstJobs must hold at least
		/// one job: with an empty list the trailing-comma removal below gets a start index of -1
		/// and throws, and a null list throws in the foreach.
		/// </summary>
		public virtual List<NewProcessVO> GetPendingProcess( List<TorrelioJobVO> lstJobs, bool events )
		{
			List<NewProcessVO> lstProcess = new List<NewProcessVO>();

			// Collects the job ids as inline SQL text for the JOBID IN clause, because the command
			// takes no parameter for that list.
			StringBuilder jobIdList = new StringBuilder(  );

			// Every id is followed by a comma, for example jobs 7 and 9 give "7,9,".
			foreach ( TorrelioJobVO jobVo in lstJobs )
				jobIdList.Append( jobVo.id + "," );

			// Drops the final comma, so "7,9," becomes "7,9", which is a valid IN list.
			jobIdList.Remove( jobIdList.Length - 1, 1 );

			
            // {0} takes the provider's parameter prefix so that PROCESSSTATUS becomes a bound
            // parameter, while {1} and {2} are replaced by literal code and id lists. NOLOCK reads
            // rows without taking shared locks. Because the TE subquery groups by PROCESSDATAID,
            // TPEVENTO and NSEQ, a process whose data has events of several types or sequence
            // numbers matches more than one TE row, so it can appear more than once. TOP 500
            // applies after the ORDER BY, so the lowest 500 PROCESSIDs are returned.
            const string commandText = @"SELECT TOP 500 TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
                           TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY, TE.EVENTID, TE.TPEVENTO, TE.NSEQ
                           FROM TBPROCESS TP WITH (NOLOCK)
                           LEFT JOIN TBPROCESSDATA TPD WITH (NOLOCK) ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                           LEFT JOIN TBLOGDOCUMENT TL WITH (NOLOCK) ON TP.LOGDOCID = TL.LOGDOCID
                           LEFT OUTER JOIN (
                                 select distinct PROCESSDATAID, TPEVENTO, NSEQ, max(EVENTID) as EVENTID from TBEVENT group by PROCESSDATAID, TPEVENTO, NSEQ) TE 
                                    ON TP.PROCESSDATAID = TE.PROCESSDATAID 
                           WHERE
                                 TP.PROCESSSTATUS = {0}PROCESSSTATUS AND
                                 TP.KIND IN  ({1}) AND
                                 TP.JOBID IN ({2})
                           ORDER BY PROCESSID ASC";

            // TOP 500
			string kindList = events ? GetEventIntegrationProcessTypes() : GetProcessTypesToPendingSearchOnOutJobs();
			// The braces in commandText are string.Format placeholders, so the SQL must not hold
			// any other literal braces. When events is false the kind list comes from
			// GetProcessTypesToPendingSearchOnOutJobs, which currently returns
			// GetIntegrationProcessTypes.
			string preparedCmd = string.Format( commandText, dbProvider.DBParameterPrefix(), kindList, jobIdList.ToString() );

            // The parameter name is given without a prefix, matching the {0}PROCESSSTATUS
            // placeholder after formatting.
            var localParams = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // The status value is passed as the enum's number obtained through GetHashCode, in the
            // same way as the kind codes.
            localParams.Add("PROCESSSTATUS", NewProcessStatus.NotProcessed.GetHashCode());

			// The query runs on the class's current connection and transaction, so it joins any
			// transaction already open on this DAO.
			var ds = DataBaseHelper.ExecuteDataSet( dbConnection, dbTransaction, CommandType.Text, preparedCmd, localParams );

			// Only the first result table is read, since the command holds a single SELECT.
			foreach ( DataRow drwProcess in ds.Tables[ 0 ].Rows  )
			{
				NewProcessVO processVo =new NewProcessVO(  );

				// Copies the row's columns into the new object. One object is created per row, so
				// duplicate rows from the event join give separate objects.
				FillProcess( drwProcess, processVo, false );

				lstProcess.Add( processVo );
			}

			// The list handed to DeCompressProcessList is returned in its place, so callers get
			// its output rather than the raw filled objects.
			return DeCompressProcessList( lstProcess );
		}

        /// <summary>
        /// Reads up to 500 processes for the executor thread executorID whose PROCESSID is greater
        /// than sinceId, ordered by ascending PROCESSID. Feeding the highest PROCESSID of one
        /// result back as sinceId gives the next batch. For example, if a batch ends at 1200,
        /// calling again with 1200 starts at 1201.
        /// </summary>
        public virtual List<NewProcessVO> GetPendingProcessByExecutor(long executorID, long sinceId)
        {
            List<NewProcessVO> lstProcess = new List<NewProcessVO>();

            // TP.* and TPD.* return every column of both tables, so FillProcess reads from a wider
            // row than in GetPendingProcess. The inner join to TBNDDJOB leaves out processes whose
            // JOBID has no matching job row. The statuses and kinds are fixed literals in the SQL
            // rather than lists built from ProcessorEnum.
            const string commandText = @"SELECT TOP 500 TP.*, TPD.*, TL.ACCESSKEY, TE.EVENTID, TE.TPEVENTO, TE.NSEQ
                           FROM TBPROCESS TP WITH (NOLOCK)
                           LEFT JOIN TBPROCESSDATA TPD WITH (NOLOCK) ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                           LEFT JOIN TBLOGDOCUMENT TL WITH (NOLOCK) ON TP.LOGDOCID = TL.LOGDOCID
                           LEFT OUTER JOIN (select distinct PROCESSDATAID, TPEVENTO, NSEQ, max(EVENTID) as EVENTID from TBEVENT group by PROCESSDATAID, TPEVENTO, NSEQ) TE ON TP.PROCESSDATAID = TE.PROCESSDATAID 
                           INNER JOIN TBNDDJOB TNJ WITH(NOLOCK) ON TP.JOBID = TNJ.ID
                           WHERE
                                 TP.PROCESSSTATUS IN (0,5)  AND
                                 TP.KIND IN  (106, 168) AND
                                 TP.PROCESSID > {0}PROCESSID AND
                                 TNJ.THREADID = {0}THREADID
                           ORDER BY PROCESSID ASC";

            // TOP 500
            string preparedCmd = string.Format(commandText, dbProvider.DBParameterPrefix());

            // Both values are passed as strings. They are compared against numeric columns in the
            // WHERE clause.
            var localParams = new DataBaseParameters(DatabaseContext.Instance.Provider);
            localParams.Add("PROCESSID", sinceId.ToString());
            // THREADID ties the query to the job's executor thread, so each executor only gets
            // processes of its own jobs.
            localParams.Add("THREADID", executorID.ToString());

            // Runs on the same connection and transaction as the other queries of this class.
            var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, preparedCmd, localParams);

            foreach (DataRow drwProcess in ds.Tables[0].Rows)
            {
                NewProcessVO processVo = new NewProcessVO();

                FillProcess(drwProcess, processVo, false);

                lstProcess.Add(processVo);
            }

            // The result goes through DeCompressProcessList, the same final step as
            // GetPendingProcess.
            return DeCompressProcessList(lstProcess);
        }

        /// <summary>
        /// Used by GetPendingProcess when events is false, and returns the same list as
        /// GetIntegrationProcessTypes.
        /// </summary>
        public string GetProcessTypesToPendingSearchOnOutJobs()
        {
            return GetIntegrationProcessTypes();
        }

		/// <summary>
		/// Returns the integration kind codes as one comma-separated string with no trailing comma,
		/// for use in a SQL IN clause.
		/// </summary>
		public string GetIntegrationProcessTypes()
		{
            // The first two items and IntegrationCancelRule28 skip ToString. Adding an int to a
            // string converts it to the same digits, so the output format does not change. Several
            // members, such as IntegrationSendFromSendProcessRetXml and the license reject rules,
            // also appear in GetEntryProcessTypes.
            string integrationProcessTypes = ProcessorEnum.IntegrationPrintPrintedTpOp1.GetHashCode() + "," +
				ProcessorEnum.IntegrationPrintPrintedTpOp2.GetHashCode() + "," +
                ProcessorEnum.IntegrationPrintNotPrintedTpOp1.GetHashCode().ToString() + "," +
                ProcessorEnum.IntegrationPrintNotPrintedTpOp2.GetHashCode().ToString() + "," +


				ProcessorEnum.IntegrationSubstitution.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationSendFromSendProcessRetXml.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationSendRejected.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationSendRejectedAwaiting.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationSendRejectedByADe.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationSendSchemaFail.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationSendDuplicated.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationSendForbidden.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationSendSpecificCStat.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationSendRule10.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationSendRule15.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationSendRule16.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationSendRule17.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationSendRule18.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationSendRule19.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationSendRule20.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationSendRule21.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationSendRule22.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationSendRule24.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationSendRule25.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationSendRule26.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationSendRule27.GetHashCode().ToString() + "," +
				//Regras do ajuste 110
				ProcessorEnum.IntegrationLicenseRejectRule110.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationLicenseRejectRule56.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationLicenseRejectRule159.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationLicenseRejectRule160.GetHashCode().ToString() + "," +

				ProcessorEnum.IntegrationSendRule36.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationSendAborted.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationReturnAborted.GetHashCode().ToString() + "," +

				ProcessorEnum.IntegrationCancelFromCancelProcessRetXml.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationCancelFromCanInuProcessRetXml.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationCancelRule1.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationCancelRule11.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationCancelRule15.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationCancelRule18.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationCancelRule22.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationCancelRule27.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationCancelRule34.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationCancelRejected.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationCancelSpecificCStat.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationCancelFromEventProcessRetXml.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationCancelFromRejectEventProcessRetXml.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationCancelRule28.GetHashCode() + "," +
				ProcessorEnum.IntegrationConversionErrorsSendFromValidateSchema.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationConversionErrorsFromFilter.GetHashCode().ToString() + "," +

				ProcessorEnum.IntegrationCheckFileContentErrorModalFormNotCadastred.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationCheckFileContentErrorBadFormXML.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationCheckFileContentErrorInvalidNFeKey.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationCheckFileContentErrorInvalidMDFeKey.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationCheckFileContentErrorInvalidCTeKey.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationCheckFileContentErrorInvalidProcEmi.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationCheckFileContentErrorFinalTag.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationInvalidNFeNullifyId.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationInvalidCTeNullifyId.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationNullifyConversionError.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationConsult.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationNullifyFromNullifyProcessRetXml.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationNullifyFromCanInuProcessRetXml.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationNullifyRejected.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationNullifyRule18.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationNullifyRule19.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationNullifyRule27.GetHashCode().ToString() + "," +

				ProcessorEnum.IntegrationEPECRejected.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationEPECAuthorized.GetHashCode().ToString() + "," +

				ProcessorEnum.IntegrationEventRule1.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationEventRule24.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationEventRule31.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationConsultEvent.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationConsultEventFromProcess.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationProcEventRule35.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationProcEventFromEventProcess.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationCheckFileContentErrorInvalidTpEmis.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationCancelRule29.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationCancelRule46.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationADeRejection.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationAuditorNFeRejection.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationAuditorNFeReturn.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationEventFromEventProcessProcXml.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationRejectUFBeforeSend.GetHashCode().ToString() + "," +
				ProcessorEnum.IntegrationBol.GetHashCode().ToString();


			// The list ends with IntegrationBol and no comma, so new codes must be inserted with a
			// comma before the final item.
			return integrationProcessTypes;
		}

    }

}
