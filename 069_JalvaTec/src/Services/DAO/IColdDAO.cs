/*
 * Declares the data-access contract for cold document tables, on top of IDatabaseDAO. It covers
 * inserting documents with their events, nullify and delivery-receipt rows, and paged, counted and
 * exported queries. It also covers creating and altering tables, a queue of download and report
 * requests with their instances and documents, and moving registers between tables. Most methods
 * take the target table name as a plain string, so one implementation serves many tables. Several
 * operations are split in two: a Create...Parameters or Prepare... method returns an IDbCommand,
 * and a matching Execute... method takes that command back with a DataBaseParameters or value
 * list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;


using Ionic.Zlib;

using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.New.Core;
using JalvaTec.eForms.Services.Business.Cold.MigrateColdData;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.eForms.VO.ExportCold;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Util;

namespace JalvaTec.Services.DAO
{
	/// <summary>
	/// Implementers must also satisfy every member of IDatabaseDAO, which this interface extends.
	/// </summary>
	public interface IColdDAO : IDatabaseDAO
	{
		#region "Insert"

		/// <summary>
		/// Looks up an event id by table name and the owning document's OID, not by event type or
		/// sequence as GetEventID does.
		/// </summary>
		long GetJustInsertedEventId(string tableName, long oid);
		/// <summary>
		/// Returns a string, not a numeric key, built from the entry items and the metadata
		/// describing the table's columns.
		/// </summary>
		string Insert(List<EntryItemVO> parameters, string documentTableName, ColdMetadataVO metadata);
		DataTable VerifyStatusDocument(List<EntryItemVO> parameters, string documentTableName);
		/// <summary>
		/// Unlike the DataTable overload above, this one returns nothing and reports into
		/// documentsInCold, a dictionary the caller creates and owns. The search is bounded by the
		/// start and end emission dates.
		/// </summary>
		void VerifyStatusDocument(List<string> docKeys, string documentTableName, IDictionary<string, int> documentsInCold, DateTime startEmissionDate, DateTime endEmissionDate);
		List<string> VerifyColdDocuments(List<string> docKeys, string documentTableName);
		int GetDocumentStatus(string documentKey, string tableName);
		/// <summary>
		/// An event is selected by three values together: the document OID, the event type and the
		/// short sequence number.
		/// </summary>
		long GetEventID(long OID, int tpEvento, short nSeq, string tableName);
		long GetDeliveryReceiptID(long eventId, string tableName);
		/// <summary>
		/// Identifies a nullify row by issuer, a document number range from initialDocNum to
		/// finalDocNum, and the Int16 serie and model.
		/// </summary>
		long GetNullifyID(string tableName, string emitCnpj, int initialDocNum, int finalDocNum, Int16 serie, Int16 model);
		string GetProcInutByID(string tableName, long id);
		long GetDocumentOID(string documentKey, string tableName);
		DataSet GetDocument(string documentKey, string tableName);
		/// <summary>
		/// Identifier fields and their values travel separately: a field list plus a dictionary of
		/// values keyed by string.
		/// </summary>
		bool ValidateDocumentHashCode(int hashCode, List<ColdFieldVO> identifierFields, IDictionary<string, object> identifierValues, string tableName);
		void InsertDocumentLayout(DocumentLayoutVO documentLayout);
		void UpdateDocumentLayout(DocumentLayoutVO documentLayout);

		#endregion

		#region "Retrieve"

		#region DataSet
		/// <summary>
		/// Paged retrieval over an explicit list of OIDs, sorted by fieldSort, with actualPag and
		/// sizePag choosing the page.
		/// </summary>
		DataSet Retrieve(string documentTableName, string fieldPrimaryKey, List<long> OIDs, string fieldSort, int actualPag, int sizePag, ManifestationDocumentFilter manifestationDocumentFilter);
		/// <summary>
		/// The query-driven form. Filters come as QueryItemVO items, permissions as ColdPermission
		/// items, and AccessTypeEnum plus a ManifestationDocumentFilter narrow the result.
		/// </summary>
		DataSet Retrieve(List<QueryItemVO> parameters, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata, string fieldPrimaryKey, string fieldSort, int actualPag, int sizePag, JalvaTec.Services.Business.OutputConnection.AccessTypeEnum accessType, ManifestationDocumentFilter manifestationDocumentFilter);
		/// <summary>
		/// Same as the previous overload, except a second table named by its full name replaces the
		/// manifestation filter.
		/// </summary>
		DataSet Retrieve(List<QueryItemVO> parameters, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata, string fieldPrimaryKey, string fieldSort, int actualPag, int sizePag, JalvaTec.Services.Business.OutputConnection.AccessTypeEnum accessType, string secondTableFullName);

		/// <summary>
		/// Returns a query description rather than data, so the caller runs the CSV export itself.
		/// </summary>
		CSVQueryVO GetQueryToExecuteExportCSV(List<QueryItemVO> retArgCopy, List<ColdPermission> permissionList,
			string tableName, ColdMetadataVO metadata, string sort, ManifestationDocumentFilter manifestationDocumentFilter); 
		
		/// <summary>
		/// Also returns a query object. needOffSet, reportType and includeExtraColumns shape the
		/// report, and the connection is passed explicitly.
		/// </summary>
		ReportQueryVO GetQueryToGenerateReportCSV(bool needOffSet, string reportType, List<QueryItemVO> retArgCopy, List<ColdPermission> permissionList,
			JalvaTec.Services.Business.OutputConnection.ColdConnectionVO con, ColdMetadataVO metadata, string sort, ManifestationDocumentFilter manifestationDocumentFilter, bool includeExtraColumns);

		CSVQueryVO GetQueryToExecuteExportCSVNullify(List<QueryItemVO> queryParameters, List<ColdPermission> permissionList, string tableName, ColdMetadataVO metadata, string fieldSort);
		#endregion DataSet

		#region Integer
		/// <summary>
		/// Takes the same filters as the matching Retrieve overload, minus sort and paging, so a
		/// caller can compute a total and a page from one set of inputs.
		/// </summary>
		int RetrieveCount(List<QueryItemVO> parameters, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata, JalvaTec.Services.Business.OutputConnection.AccessTypeEnum accessType, ManifestationDocumentFilter manifestationDocumentFilter);
		/// <summary>
		/// Filters come as ExportFilterVO items, unlike the other retrieval methods.
		/// </summary>
		List<long> RetrieveAllId(List<ExportFilterVO> parameters, string documentTableName);
		int RetrieveNullifyCount(List<QueryItemVO> parameters, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata);
		/// <summary>
		/// The count counterpart of the Retrieve overload that takes secondTableFullName.
		/// </summary>
		int RetrieveCount(List<QueryItemVO> parameters, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata, JalvaTec.Services.Business.OutputConnection.AccessTypeEnum accessType, string secondTableFullName);
		#endregion Integer
		#endregion "Retrieve"

		#region Nullify
		/// <summary>
		/// Returns the creation script as a string. CreateNullifyTable takes the same cold table
		/// name.
		/// </summary>
		string CreateNullifyTableScript(string coldTableName);
		DataSet RetrieveNullify(List<QueryItemVO> parameters, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata, string fieldPrimaryKey, string fieldSort, int actualPag, int sizePag);
		/// <summary>
		/// Nullify paging over explicit OIDs, mirroring the first Retrieve overload.
		/// </summary>
		DataSet RetrieveNullify(string documentTableName, string fieldPrimaryKey, List<long> OIDs, string fieldSort, int actualPag, int sizePag);
		#endregion Nullify

		#region Layout
		/// <summary>
		/// The layout id is typed as object, and the layout file comes back as raw bytes.
		/// </summary>
		byte[] RetrieveLayoutFile(object layoutID);
		/// <summary>
		/// retrieveMask is a flag passed with each call rather than a separate method.
		/// </summary>
		List<DocumentLayoutVO> RetrieveDocumentLayoutList(bool retrieveMask);
		/// <summary>
		/// Takes the same DocumentLayoutVO that InsertDocumentLayout accepts and returns a bool.
		/// </summary>
		bool ValidateDocumentLayoutInsert(DocumentLayoutVO documentLayout);
		#endregion Layout

		#region Document Images

		List<DocumentPage> RetrieveAllDocumentPages(ColdMetadataVO metadata, string documentFieldName, string tableName, List<QueryItemVO> parameters);

		/// <summary>
		/// getExtraDocs has a default of false. In C#, a default on an interface method applies
		/// only when the call is made through the interface type. A call through the implementing
		/// class uses that class's own default, if it declares one.
		/// </summary>
		List<DocumentPage> RetrieveAllDocumentPages(ColdMetadataVO metadata, string documentFieldName, string tableName, string accessKey, bool getExtraDocs = false);

		#endregion Document Images

		#region Document XML
		/// <summary>
		/// Returns the XML as a string, located by query items and the named XML field.
		/// </summary>
		string RetrieveXmDocument(ColdMetadataVO metadata, string xmlFieldName, string tableName, List<QueryItemVO> parameters);
		#endregion Document XML

		#region Metadata

		#region Create
		/// <summary>
		/// metadataFile is a string, and allowMultiplePages is fixed when the table is created.
		/// </summary>
		void CreateMetadataTable(string metadataFile, string tableName, bool allowMultiplePages);
		#endregion Create

		#region Alter
		/// <summary>
		/// Takes the metadata file together with a ColdMetadataVO describing the alteration.
		/// </summary>
		void AlterMetadataTable(string metadataFile, ColdMetadataVO alterMetadata);
		#endregion Alter

		#region Drop
		void DropMetadataTable(string tableName);
		#endregion Drop
		#region Count
		/// <summary>
		/// Returns an int count of rows for the named table.
		/// </summary>
		int CountMetadataRows(string tablename);
		#endregion

		#endregion Metadata

		#region Database Structure Methods

		/// <summary>
		/// Takes no arguments, unlike the table-specific create methods below.
		/// </summary>
		void CreateBasicDBStructure();

		/// <summary>
		/// This and the two following create methods take the cold table name as their only
		/// argument.
		/// </summary>
		void CreateEventTable(string coldTableName);

		void CreateNullifyTable(string coldTableName);

		void CreateDeliveryReceiptTable(string coldTableName);

		/// <summary>
		/// Returns a script string, as CreateNullifyTableScript does, alongside
		/// CreateDeliveryReceiptTable.
		/// </summary>
		string CreateDeliveryReceiptTableScript(string coldTableName);

		bool FindTable(string tableName);

		/// <summary>
		/// Checks a single column by table and field name and returns a bool.
		/// </summary>
		bool ColumnExists(string tableName, string fieldName);

		#endregion Database Structure Methods

		#region Update Methods
		/// <summary>
		/// Updates one field with an untyped value, locating the row by a second field and its
		/// value rather than by OID.
		/// </summary>
		void UpdateField(ColdFieldVO field, Object value, string tableName, ColdFieldVO keyField, Object keyValue);
		/// <summary>
		/// Keyed by access key and a referenced access key, and returns an int. The overload below
		/// is keyed by OID and returns nothing.
		/// </summary>
		int UpdateStatusCTe(string accessKey, string tableName, string refAccessKey, int status);
		void UpdateStatusNFe(long documentOid, string tableName, int status);
		void UpdateStatusMDFe(long documentOid, string tableName, int status);
		void UpdateStatusCTe(long documentOid, string tableName, int status);
		#endregion

		string FindCTeXml(string accessKey);
		/// <summary>
		/// Returns a bool and also hands back a status through the out parameter.
		/// </summary>
		bool isCancell(string tablename, string accessKey, ColdMetadataVO metadata, out int status);
		/// <summary>
		/// Compares the given metadata fields against the named table and returns a list of
		/// strings.
		/// </summary>
		List<string> CheckMetadataCompatibility(List<ColdFieldVO> metaFields, string tableName);
		bool AccessKeyExists(string accessKey, string tableName);
		/// <summary>
		/// Adds a document sequence to the access-key lookup.
		/// </summary>
		bool AccessKeyExists(string accessKey, string tableName, int docSequence);

		bool HasDuplicatedRegister(string accessKey, string tableName);
		/// <summary>
		/// Takes a date range and an isNfe flag, and returns a dictionary of int values keyed by
		/// string.
		/// </summary>
		IDictionary<string, int> GetColdRows(string documentTableName, DateTime dtFirstDate, DateTime dtLastDate, bool isNfe);
		void UpdateRelatedDocument(string ide_id, string ide_id_related, string tableName);
		List<string> VerifyDocumentsWithRelatedDocument(List<string> docKeys, string documentTableName);
		/// <summary>
		/// Looks up the OID in a linked table as well as the main one. The overload below uses only
		/// one table.
		/// </summary>
		DataTable GetDocument(string tableName, string linkedTable, long oid);
		DataTable GetDocument(string tableName, long oid);

		#region Solicitação

		void InsertRequest(ColdRequestVO coldDRVO);

		void InsertReportRequest(ColdRequestVO coldDRVO);

		/// <summary>
		/// Lists every download request; the two overloads below narrow the list by user.
		/// </summary>
		List<ColdRequestVO> FindAllDownloadRequest();

		List<ColdRequestVO> FindAllDownloadRequestByUser(JalvaTec.eForms.Services.Business.User.ColdUserEntityDTO user);

		/// <summary>
		/// Adds cpfCnpjUser to the user filter.
		/// </summary>
		List<ColdRequestVO> FindAllDownloadRequestByUser(JalvaTec.eForms.Services.Business.User.ColdUserEntityDTO user, string cpfCnpjUser);

		List<ColdRequestVO> FindAllNotDistributedDownloadRequests();

		List<long> FindAllInstanceInProcessing();

		List<ColdRequestVO> FindAllNotSendedEmailRequests();

		void UpdateRequestStatus(long requestId, RequestStatus status);

		ColdRequestVO FindRequestById(long id);

		int GetRequestInstanceTotal(long requestId);

		/// <summary>
		/// Fills the given ColdRequestVO in place. The overload below takes only a request id and
		/// returns the instances.
		/// </summary>
		void LoadRequestInstance(ColdRequestVO vo);

		List<RequestInstance> LoadRequestInstance(long requestId);
		/// <summary>
		/// Six overloads share parameters, permissions, table and metadata. They differ by a
		/// manifestation filter, an isFromLinkedServer flag, a second table name, an
		/// AccessTypeEnum, or a pair of these.
		/// </summary>
		List<JalvaTec.eForms.VO.Cold.ColdRequestDocumentVO> RetrieveDocumentDataToRequest(List<JalvaTec.Services.Business.Cold.QueryItemVO> parameters, List<JalvaTec.Services.Business.Cold.ColdPermission> permissionFilter, string documentTableName, JalvaTec.Services.Business.Cold.ColdMetadataVO metadata, JalvaTec.Services.Business.Cold.ManifestationDocumentFilter manifestationDocumentFilter);
		List<JalvaTec.eForms.VO.Cold.ColdRequestDocumentVO> RetrieveDocumentDataToRequest(List<JalvaTec.Services.Business.Cold.QueryItemVO> parameters, List<JalvaTec.Services.Business.Cold.ColdPermission> permissionFilter, string documentTableName, JalvaTec.Services.Business.Cold.ColdMetadataVO metadata, bool isFromLinkedServer);
		List<JalvaTec.eForms.VO.Cold.ColdRequestDocumentVO> RetrieveDocumentDataToRequest(List<JalvaTec.Services.Business.Cold.QueryItemVO> parameters, List<JalvaTec.Services.Business.Cold.ColdPermission> permissionFilter, string documentTableName, JalvaTec.Services.Business.Cold.ColdMetadataVO metadata, string secondTableFullName);
		List<JalvaTec.eForms.VO.Cold.ColdRequestDocumentVO> RetrieveDocumentDataToRequest(List<JalvaTec.Services.Business.Cold.QueryItemVO> parameters, List<JalvaTec.Services.Business.Cold.ColdPermission> permissionFilter, string documentTableName, JalvaTec.Services.Business.Cold.ColdMetadataVO metadata, JalvaTec.Services.Business.OutputConnection.AccessTypeEnum type);
		List<JalvaTec.eForms.VO.Cold.ColdRequestDocumentVO> RetrieveDocumentDataToRequest(List<JalvaTec.Services.Business.Cold.QueryItemVO> parameters, List<JalvaTec.Services.Business.Cold.ColdPermission> permissionFilter, string documentTableName, JalvaTec.Services.Business.Cold.ColdMetadataVO metadata, bool isFromLinkedServer, JalvaTec.Services.Business.OutputConnection.AccessTypeEnum type);
		List<JalvaTec.eForms.VO.Cold.ColdRequestDocumentVO> RetrieveDocumentDataToRequest(List<JalvaTec.Services.Business.Cold.QueryItemVO> parameters, List<JalvaTec.Services.Business.Cold.ColdPermission> permissionFilter, string documentTableName, JalvaTec.Services.Business.Cold.ColdMetadataVO metadata, string secondTableFullName, JalvaTec.Services.Business.OutputConnection.AccessTypeEnum type);

		DataSet RetrieveAllNullify(List<QueryItemVO> parameters, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata);

		void CreateFileGeneratorTables();

		void CreateColdUpdateReportTables();

		bool ExistsRequestInstanceRegisters(long coldFileGeneratorInstanceId);
		/// <summary>
		/// Takes the file-generator instance ids that are registered and returns request instances.
		/// </summary>
		List<RequestInstance> FindLostRequestInstances(List<long> registeredFileGeneratorInstances);

		/// <summary>
		/// Removes request instances by id; ChangeInstanceIdOfRequestInstances instead moves a list
		/// of them to a new instance id.
		/// </summary>
		void DeleteRequestInstances(List<long> reqInstancesIds);

		void ChangeInstanceIdOfRequestInstances(long newInstanceId, List<long> reqInstancesIdsToChange);

		/// <summary>
		/// This and the next two delete methods take the same status and finish date. A caller can
		/// apply one cutoff across documents, instances and requests.
		/// </summary>
		void DeleteDownloadRequestsDocuments(RequestStatus status, DateTime finishDate);

		void DeleteDownloadRequestsInstances(RequestStatus status, DateTime finishDate);

		void DeleteDownloadRequests(RequestStatus status, DateTime finishDate);

		void DeleteDownloadRequest(long requestId);

		void FinishDownloadRequests();

		void CancelDownloadRequest(long requestId);

		/// <summary>
		/// Returns the id of the inserted instance as a long.
		/// </summary>
		long InsertRequestInstance(RequestInstance reqInstance);

		/// <summary>
		/// The distributed flag is set explicitly to true or false.
		/// </summary>
		void SetRequestDistributed(long requestId, bool requestDistributed);

		/// <summary>
		/// Filters by both instance id and instance status.
		/// </summary>
		List<RequestInstance> FindRequestInstancesByStatus(long instanceId, RequestInstanceStatus status);

		void UpdateRequestInstanceStatus(long requestInstanceId, RequestInstanceStatus newStatus);

		List<long> FindGeneratedRequestDocumentOIDs(long requestInstanceId);

		List<ColdRequestDocumentVO> FindDocumentsByRequestInstanceId(long requestInstanceId);

		List<ColdRequestDocumentVO> FindDocumentsByRequestId(long requestId);

		List<long> FindRequestInstanceIdByRequestId(long requestId);

		/// <summary>
		/// Changes status and file name in one call, unlike UpdateRequestInstanceStatus.
		/// </summary>
		void UpdateRequestInstanceStatusAndFileName(long requestInstanceId, RequestInstanceStatus newStatus, string newFileName);

		void DeleteRequestDocuments(long requestInstanceId);

		/// <summary>
		/// Returns a bool for whether the request has the given status.
		/// </summary>
		bool HasRequestStatus(long requestId, RequestStatus status);

		void InsertRequestDocument(ColdRequestDocumentVO document);

		#endregion Solicitação

		/// <summary>
		/// Retrieves only the named columns for one OID.
		/// </summary>
		DataSet GetColdRegisterValues(string tableName, long OID, List<string> columnsToRetrieve);

		/// <summary>
		/// Page lookup by OID and a named column, unlike the overloads that take query items or an
		/// access key.
		/// </summary>
		List<DocumentPage> RetrieveAllDocumentPages(long OID, string fdfColumn, string tableName);

		/// <summary>
		/// Moves registers and their events from source DataSets into the named table. The compact
		/// flag is passed through, progress goes to the observer, and a bool is returned.
		/// </summary>
		bool MigrateColdRegisters(string tableName, DataSet sourceRegisters, DataSet sourceRegistersEvents, IProgressBarAndLogObserver observer, bool compact);

		/// <summary>
		/// Takes a source and a destination id, plus the same compact flag and observer.
		/// </summary>
		bool MigrateColdEventRegisters(DataSet sourceRegistersEvents, string tableName, long sourceId, long destId, bool compact, IProgressBarAndLogObserver observer);

		/// <summary>
		/// Returns a DataSet of OIDs limited by a minimum emission date.
		/// </summary>
		DataSet GetOIDs(string tableName, DateTime minEmissionDate);

		#region Adjust
		/// <summary>
		/// Removes by table name and the nfe argument.
		/// </summary>
		void Remove(string tableName, string nfe);
		#endregion

		#region Prepare Insert

		/// <summary>
		/// Runs a prepared command. This overload takes DataBaseParameters; a second overload takes
		/// a field list and value arrays.
		/// </summary>
		void ExecutePreparedCommand(System.Data.IDbCommand command, DataBaseParameters parameters);

		/// <summary>
		/// Builds the insert command from the metadata and the query text.
		/// ExecuteInsertPreparedCommand then takes that command with entry data and returns a long.
		/// </summary>
		System.Data.IDbCommand CreateInsertColdParameters(ColdMetadataVO metadata, DataBaseParameters parameters, string coldInsertQuery);

		long ExecuteInsertPreparedCommand(System.Data.IDbCommand command, DataBaseParameters parameters, List<EntryItemVO> data, ColdMetadataVO metadata, string tableName);

		#endregion

		#region Prepare Event

		/// <summary>
		/// Each Create...Parameters method in this group returns a command built against the given
		/// connection, and an Execute... method takes it back.
		/// </summary>
		System.Data.IDbCommand CreateEventParameters(DataBaseParameters parameters, JalvaTec.Services.Business.OutputConnection.ColdConnectionVO coldConnection);

		System.Data.IDbCommand CreateCancelParameters(ColdFieldVO cancelField, ColdFieldVO statusField, DataBaseParameters parameters, JalvaTec.Services.Business.OutputConnection.ColdConnectionVO coldConnection);

		System.Data.IDbCommand CreateInsertExtraDocumentParameters(DataBaseParameters parameters, JalvaTec.Services.Business.OutputConnection.ColdConnectionVO coldConnection);

		System.Data.IDbCommand CreateRelateParameters(DataBaseParameters parameters, JalvaTec.Services.Business.OutputConnection.ColdConnectionVO coldConnection);
		System.Data.IDbCommand CreateNullifyParameters(DataBaseParameters parameters, JalvaTec.Services.Business.OutputConnection.ColdConnectionVO coldConnection);

		System.Data.IDbCommand CreateDeliveryReceiptParameters(DataBaseParameters parameters, JalvaTec.Services.Business.OutputConnection.ColdConnectionVO coldConnection);

		/// <summary>
		/// Event and delivery-receipt inserts are tied to a document OID, while the cancel and
		/// relate commands return an int.
		/// </summary>
		void ExecuteEventInsertCommand(System.Data.IDbCommand command, DataBaseParameters parameters, string tableName, long oid);
		void ExecuteDeliveryReceiptInsertCommand(System.Data.IDbCommand command, DataBaseParameters parameters, string tableName, long oid);
		int ExecuteCancelCommand(System.Data.IDbCommand command, DataBaseParameters parameters);

		int ExecuteRelateCommand(System.Data.IDbCommand command, DataBaseParameters parameters);

		/// <summary>
		/// Nullify inserts take a table name but no OID, and return an int.
		/// </summary>
		int ExecuteNullifyInsertCommand(System.Data.IDbCommand command, DataBaseParameters parameters, string tableName);

		#region Export

		/// <summary>
		/// The filter arrives as a where-clause string rather than QueryItemVO items, and
		/// onlyFirstPage limits the document field read.
		/// </summary>
		DataTable FindDocumentsForExport(string tableName, string keyField, string documentField, string whereClause, bool onlyFirstPage);

		#endregion

		#endregion

		#region "Version 07.09.01"

		/// <summary>
		/// Takes three separate data-type strings, sqlDataType, oraDataType and ifxDataType,
		/// instead of one.
		/// </summary>
		void AddColumn(string tableName, string columnName, string sqlDataType, string oraDataType, string ifxDataType);

		void AddIdeIdIndexes(string tableName);

		/// <summary>
		/// Takes the table's metadata as well as its name, as does RemoveOldTriggers.
		/// </summary>
		void RemoveOldIdeIdIndexes(string tableName, ColdMetadataVO metadata);

		void RemoveOldTriggers(string tableName, ColdMetadataVO metadata);

		/// <summary>
		/// Block-wise reading: blockSize and currBlockPosition select the block, and
		/// useDocSequenceFilter adds a filter. The overload below reads without blocks.
		/// </summary>
		DataTable FindIdeIdValues(string tableName, int blockSize, int currBlockPosition, bool useDocSequenceFilter);

		DataTable FindIdeIdValues(string tableName, bool useDocSequenceFilter);

		/// <summary>
		/// Counts with the same useDocSequenceFilter flag as FindIdeIdValues.
		/// </summary>
		int RetrieveCount(string tableName, bool useDocSequenceFilter);

		/// <summary>
		/// initialIndex gives the starting position.
		/// </summary>
		DataTable FindProcessToAdjust(string tableName, int initialIndex);

		DataTable GetCnpjs(string tableName);

		#endregion "Version 07.09.01"

		#region "ColdCompactCleanTool"

		/// <summary>
		/// Counts rows after lastId. GetRows takes the same lastId plus a querySize.
		/// </summary>
		int GetTotalRows(string tableName, long lastId);

		DataTable GetRows(string tableName, long lastId, int querySize);

		/// <summary>
		/// Returns one row looked up by the given key string.
		/// </summary>
		DataTable GetSpecificRow(string tableName, string nfeKey);

		#endregion "ColdCompactCleanTool"

		#region "ColdAdjust"

		/// <summary>
		/// Returns a command for the named table; PrepareCommandText builds one from raw text
		/// instead.
		/// </summary>
		IDbCommand PrepareAdjustChange(string tableName);

		IDbCommand PrepareCommandText(string commandText);

		/// <summary>
		/// Takes a list of parameter fields and a list of object arrays holding the values.
		/// </summary>
		void ExecutePreparedCommand(IDbCommand command, List<JalvaTec.eForms.Services.Business.Cold.ParameterFieldVO> lstParameters, List<object[]> paramsValues);

		#endregion "ColdAdjust"

		#region "Export"

		/// <summary>
		/// Paged export by query items; the overload below takes explicit ids and no paging.
		/// </summary>
		DataSet RetrieveToExport(List<QueryItemVO> parameters, string documentTableName,
			ColdMetadataVO metadata, string fieldPrimaryKey, string fieldSort, int actualPag,
			int sizePag);

		DataSet RetrieveToExport(string documentTableName, string fieldPrimaryKey,
			string fieldSort, List<long> idsToExport);

		/// <summary>
		/// Returns only ids, using the same filters and sort as the paged export.
		/// </summary>
		List<long> RetrieveAllIdsToExport(List<QueryItemVO> parameters, string documentTableName,
			ColdMetadataVO metadata, string fieldPrimaryKey, string fieldSort);

		#endregion

		#region "Mascaras de Metadata"

		/// <summary>
		/// onlyName chooses how much of each mask comes back.
		/// </summary>
		DataSet FindAllColdMasks(bool onlyName);

		DataSet FindColdMask(string maskName);

		#endregion "Mascaras de Metadata"

		#region "Download CSV request"

		/// <summary>
		/// Summarizes events for a set of document keys in one cold table.
		/// </summary>
		DataSet GetEventsSummary(string coldTableName, List<string> docKeys);

		#endregion "Download CSV request"

		#region "Migrate Cold methods"

		void AddLegadoColumn(string tableName);

		void AddImportedColumn(string tableName);

		/// <summary>
		/// Returns the last Legado IDE_ID value for a CNPJ as a string.
		/// </summary>
		string GetLastLegadoIdeId(string tableName, string cnpj);

		/// <summary>
		/// Counts registers after lastMigratedIdeId for one CNPJ; the overload below counts without
		/// that starting point.
		/// </summary>
		long GetTotalRegistersToMigrate(string tableName, string lastMigratedIdeId, string cnpj);

		long GetTotalRegistersToMigrate(string tablename, string cnpj);

		long GetTotalRegistersEventsToMigrate(string tableName, string cnpj);

		/// <summary>
		/// Returns the OID bounds through out parameters. The overload below returns them inside a
		/// MigrateFilterVO.
		/// </summary>
		void GetMinAndMaxOIDsToMigrate(string tableName, string lastMigratedIdeId, out long min, out long max, string cnpj);

		MigrateFilterVO GetMinAndMaxOIDsToMigrate(string tableName, string cnpj);

		/// <summary>
		/// Returns an Int16 for one OID.
		/// </summary>
		Int16 GetDocSequence(string tableName, long OID);

		DataTable GetFields(string tableName);

		/// <summary>
		/// Reads registers between minOID and maxOID for a CNPJ, with an orientation string.
		/// </summary>
		DataSet GetColdRegisters(string tableName, long minOID, long maxOID, string cnpj, string orientation);

		DataSet GetColdEventsRegisters(string tableName, long minOID, long maxOID);

		DataSet GetColdEventsRegisters(string tableName);

		/// <summary>
		/// Returns only event registers not yet imported. SetColdImportedFlagToAllEvents marks all
		/// events in a table.
		/// </summary>
		DataSet GetColdEventsRegistersNotImported(string tableName);

		#endregion "Migrate Cold methods"

		#region Calculate Field

		/// <summary>
		/// Adds the IDE_ID_RELATED column to the named table.
		/// </summary>
		void AddIDE_ID_RELATEDColumn(string tableName);

		#endregion Calculate Field

		#region Calculate Cpf or Cnpj
		void AddTOMADOR_CNPJColumn(string tableName);

		void AddTOMADOR_CPFColumn(string tableName);
		#endregion Calculate Field

		#region "ColdImportTool"

		/// <summary>
		/// Reads registers for an explicit list of key strings.
		/// </summary>
		DataSet GetColdRegisters(string tableName, List<string> lstNfeKeys);

		#endregion "ColdImportTool"

		/// <summary>
		/// Returns nothing; it takes a table and its primary-key field.
		/// </summary>
		void CheckDatabaseConnection(string documentTableName, string fieldPrimaryKey);

		#region Set Master Zerado
		/// <summary>
		/// Marks registers between oidInicial and oidFinal for one CNPJ.
		/// </summary>
		void SetColdImportedFlag(string tableName, long oidInicial, long oidFinal, string cnpj);

		void SetColdImportedFlagToAllEvents(string tableName);
		#endregion


		/// <summary>
		/// The field list is passed as one string, not as a collection.
		/// </summary>
		DataSet GetExtraFields(long oid, string fields, string tableName);

		DataSet ExecuteSelectQueryWithParameters(string query, DataBaseParameters parameters);

		/// <summary>
		/// Returns a single IDataParameter for the named field.
		/// </summary>
		IDataParameter CreateInsertLogTextParameter(string fieldName);

		/// <summary>
		/// Checks a metadata name within the scope of a coldId.
		/// </summary>
		bool CheckIfExistMetadaName(string metadataName, int coldId);

		DataSet GetXmlAdditionalData(string documentKey, string tableName);

		#region Eventos

		IList<ColdNFeEventVO> FindEventsByOid(long oId, string coldTableName);

		bool EVTHasImgCom(long EventId, string tableName);

		/// <summary>
		/// Selects an event image by OID, event type and sequence number.
		/// </summary>
		byte[] GetImgFromDeliveryReceiptEvent(long oId, string coldTableName, int tpEvento, int nSeq);

		ColdNFeEventVO FindEventById(long eventId, string coldTableName);

		bool HaveEventsByOid(long oId, string coldTableName);

		/// <summary>
		/// The params array must be the last parameter in C#, so this overload takes the table name
		/// first. It accepts any number of OIDs, including none.
		/// </summary>
		bool HaveEventsByOid(string coldTableName, params long[] oId);

		#endregion Eventos

		#region ENangb3

		void UpdateLastInteraction(long documentOID, string tableName);

		/// <summary>
		/// Removes one column from the named table.
		/// </summary>
		void DropColumn(string tableName, string columnName);

		#endregion ENangb3
	}
}
