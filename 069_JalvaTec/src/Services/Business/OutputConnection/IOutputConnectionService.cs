/*
 * Declares the output connection service contract, grouped by target: Nfe, forms, cold with its
 * metadata, DPS, FPS, Cte, Mdfe, way, file output and database output. Most groups follow one
 * pattern: a FindAll call returning a DataSet, then Insert, FindByCode, Update, Remove and a void
 * Check that takes the connection object. Some groups add typed List getters, lookups by UF code
 * and ambType, and connection tests. ConnectionData is the only property, and callers can both
 * read and set it.
 */
using JalvaTec.Core.Service;
using JalvaTec.Services.Business.Cold;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Processor.Core;
using System;
using System.Data;
using System.Collections.Generic;
using JalvaTec.eForms.Services.Business.TorrelioJob;

namespace JalvaTec.Services.Business.OutputConnection
{
    public interface IOutputConnectionService : IBusinessService
    {
        ConfigDatabaseConnectionVO ConnectionData { get; set; }
        DataSet FindAllNfeConnections();
        List<NfeConnectionVO> GetAllNfeConnection();
        /// <summary>
        /// UF and tpAmb are strings here, while the FindNfeByCabUFAmbient overloads take ufCode and
        /// ambType as ints.
        /// </summary>
        List<NfeConnectionVO> FindAllNfeConnectionsByUF(string UF, string tpAmb);
        void InsertNfeConnection(NfeConnectionVO nfeConnection);
        NfeConnectionVO FindNfeByCode(int id);
        int FindNfeConnectionByLogDocId(long logDocId);
        /// <summary>
        /// A ProcessorEnum fourth argument binds to this overload. If the trailing ids are left
        /// out, the method receives an empty array, not null.
        /// </summary>
        NfeConnectionVO FindNfeByCabUFAmbient(string cabVersion, int ufCode, int ambType, ProcessorEnum proc, params int[] contingencyConnectionsIds);
        /// <summary>
        /// Mdfe counterpart of the ProcessorEnum overload; the bool isCancel variant further down
        /// takes no contingency ids at all.
        /// </summary>
        MdfeConnectionVO FindMdfeByCabUFAmbient(string cabVersion, int ufCode, int ambType, ProcessorEnum proc, params int[] contingencyConnectionsIds);
        /// <summary>
        /// A bool fourth argument such as isCancel: true binds here; otherwise it matches the
        /// overload two lines up in its first three arguments and trailing ids.
        /// </summary>
        NfeConnectionVO FindNfeByCabUFAmbient(string cabVersion, int ufCode, int ambType, bool isCancel, params int[] contingencyConnectionsIds);
        /// <summary>
        /// Needs only ambType, unlike the other Nfe lookups that also take cabVersion and a UF
        /// code.
        /// </summary>
        NfeConnectionVO FindNfeSVRSByAmbient(int ambType);
        void UpdateNfeConnection(NfeConnectionVO nfeConnection);
        void RemoveNfeConnections(int id);
        /// <summary>
        /// Unlike the other per-group Check methods, takes two flags besides the connection object.
        /// </summary>
        void CheckNfeConnection(NfeConnectionVO nfeConnection, bool isNationalAmbient, bool isSVRS);
        
        DataSet FindAllFormsConnections();
        List<FormConnectionVO> GetAllFormsConnections();
        /// <summary>
        /// status is a plain int rather than an enum, and connectionID is a long while the Forms
        /// lookups use int ids.
        /// </summary>
        void InsertConnectionStatus(long connectionID, string certName, int status, string connectionName);
        DataSet FindAllActiveFormsConnections();
        void InsertFormsConnection(FormConnectionVO formConnection);
        FormConnectionVO FindFormsByCode(int id);
        FormConnectionVO FindFormByAddress(string address);
        void RemoveFormsConnections(int id);
        void UpdateFormsConnection(FormConnectionVO form);
        void CheckFormsConnections(FormConnectionVO formConnection);

        List<ColdDatabaseConnectionVO> GetCompiledColdConnections();
        DataSet FindAllColdConnections();
        List<DataBaseConnectionVO> FindAllColdDatabase();
        DataSet FindAllColdConnectionsForProcessManager();
        List<ColdConnectionVO> GetColdConnectionList();
        /// <summary>
        /// Takes a second string, Nometabelaatual, besides the connection object.
        /// </summary>
        void CheckColdConnection(ColdConnectionVO cold, string Nometabelaatual);
        /// <summary>
        /// Checks raw server, database, user, password and provider values instead of a connection
        /// object.
        /// </summary>
        void CheckColdDatabaseConnection(String server, String database, String user, String password, JalvaTec.Core.DAL.DBProviders provider);
        /// <summary>
        /// The only Insert in this contract that returns a value; every other Insert is void.
        /// </summary>
        int InsertColdConnection(ColdConnectionVO cold);
        ColdConnectionVO FindColdByCode(int id);
        void RemoveColdConnections(int id);
        void UpdateColdConnection(ColdConnectionVO cold);
        void UpdateColdConnectionList(List<ColdConnectionVO> coldList);
        void CheckConnectionForDelete(int id);
        /// <summary>
        /// TestWSConnection and TestToolConnection share this ColdConnectionVO signature, just as
        /// TestDatabaseConnection and TestConnectionBD share ConfigDatabaseConnectionVO; all four
        /// return bool.
        /// </summary>
        bool TestWSConnection(ColdConnectionVO coldConnVO);
        bool TestDatabaseConnection(ConfigDatabaseConnectionVO config);
        /// <summary>
        /// Overloaded on an int userID and, further down, a List&lt;int&gt; of groupIds.
        /// </summary>
        List<int> FindAllColdConnectionIds(int userID);
        List<int> FindAllColdConnectionIdsAllowed(int userID);
        List<int> FindAllColdConnectionIds(List<int> groupIds);
        /// <summary>
        /// Overloads the parameterless GetColdConnectionList with a list of ids to select.
        /// </summary>
        List<ColdConnectionVO> GetColdConnectionList(List<int> ids);
        List<Tuple<int, string>> FindColdByUserAndPassword(string user, string password);

        ColdMetadataVO FindMetadata(int connectionId);
        void UpdateMetadata(ColdMetadataVO alterMetadata, string metadataXml);

        DataSet FindAllDPSConnections();
        void InsertDPSConnection(DPSConnectionVO dpsConnection);
        DPSConnectionVO FindDPSByCode(int id);
        void RemoveDPSConnections(int id);
        void UpdateDPSConnection(DPSConnectionVO dps);
        void CheckDPSConnections(DPSConnectionVO dpsConnection);

        DataSet FindAllFPSConnections();
        void InsertFPSConnection(FPSConnectionVO fpsConnection);
        FPSConnectionVO FindFPSByCode(int id);
        void RemoveFPSConnections(int id);
        void UpdateFPSConnection(FPSConnectionVO fps);
        void CheckFPSConnections(FPSConnectionVO fpsConnection);

        DataSet FindAllCteConnections();
        void InsertCteConnection(CteConnectionVO cteConnection);
        CteConnectionVO FindCteByCode(int id);
        void UpdateQrcodeColumnsCTe();
        MdfeConnectionVO FindMDFeByCode(int id);
        /// <summary>
        /// Takes neither a ProcessorEnum nor a bool, unlike the Nfe lookups; contingency ids are
        /// again optional through params.
        /// </summary>
        CteConnectionVO FindCteByCabUFAmbient(string cabVersion, int ufCode, int ambType, params int[] contingencyConnectionsIds);
        /// <summary>
        /// ufCode and ambType are strings here but ints in FindCteByCabUFAmbient; proc defaults to
        /// null when omitted. GetCteOSConnection has the same parameter list.
        /// </summary>
        CteConnectionVO GetCteConnection(TorrelioEntryJobVO job, string tpEmis, string version, string ufCode, string ambType, bool isCancel, ProcessorEnum? proc = null);
        CteConnectionVO GetCteOSConnection(TorrelioEntryJobVO job, string tpEmis, string version, string ufCode, string ambType, bool isCancel, ProcessorEnum? proc = null);

        void UpdateCteConnection(CteConnectionVO cteConnection);
        void RemoveCteConnections(int id);
        void CheckCteConnection(CteConnectionVO cteConnection);
        List<CteConnectionVO> GetAllCteConnections();
        /// <summary>
        /// ExistColumn and ExistOutput return only yes or no, keyed on table and column names or on
        /// UF and tpAmb strings.
        /// </summary>
        bool ExistColumn(string tableName, string columnName);
        bool ExistOutput(string uf, string tpAmb);

        void CreateOutputNFe(string tpAmb);
        void CreateQrCodeColumnsCTe();
        void UpdateQrcodeColumnsMDFe();
        void CreateQrCodeColumnsMDFe();

        DataSet FindAllMdfeConnections();
        List<MdfeConnectionVO> FindAllMdfeConnectionsByUF(string UF, string tpAmb);
        List<MdfeConnectionVO> GetAllMdfeConnections();
        void InsertMdfeConnection(MdfeConnectionVO mdfeConnection);
        MdfeConnectionVO FindMdfeByCode(int id);
        MdfeConnectionVO FindMdfeByCabUFAmbient(string cabVersion, int ufCode, int ambType, bool isCancel);
        /// <summary>
        /// Same shape as GetCteConnection but without the optional proc parameter.
        /// </summary>
        MdfeConnectionVO GetMdfeConnection(TorrelioEntryJobVO job, string tpEmis, string version, string ufCode,  string ambType, bool isCancel);
        void UpdateMdfeConnection(MdfeConnectionVO mdfeConnection);
        void RemoveMdfeConnections(int id);
        void CheckMdfeConnection(MdfeConnectionVO mdfeConnection);

        //WAY CONNECTION INTEGRATION
        WayConnectionVO FindWayConnectionByCode(long id);

        List<WayConnectionVO> FindAllWayConnections();

        /// <summary>
        /// Two overloads. One takes a master table name, poolerDays as a string and a field object.
        /// The other takes a WayConnectionVO, filter values, a creation date range and job ids.
        /// </summary>
        DataSet FindFromMasterTable(string masterTableName, string poolerDays, eForms.VO.Job.TORRELIOWayFieldVO field);
        DataSet FindFromMasterTable(WayConnectionVO wayConnection, IDictionary<string, object> filterValues, DateTime creationDateFrom, DateTime creationDateTo, long[] jobIdList);
        Dictionary<long, string> GetDocumentKeys(List<long> logDocIds, WayConnectionVO wayConnection);
        /// <summary>
        /// The result maps long keys to lists of LogDocumentStatusEnum for the given itemId.
        /// </summary>
        Dictionary<long, List<LogDocumentStatusEnum>> GetMasterTableItemStatus(long itemId, WayConnectionVO wayConnection);
        List<long> FindDocumentIdsFromChildTable(WayConnectionVO wayConnection, long masterId);

        bool GetWayDocumentParcelPending(long logDocId);
        string GetWayDocumentParcelPendingStatus(long logDocId);

        void InsertWayConnection(WayConnectionVO way);
        void UpdateWayConnection(WayConnectionVO way);
        /// <summary>
        /// Takes the whole WayConnectionVO, whereas every other Remove method takes an int id.
        /// </summary>
        void RemoveWayConnections(WayConnectionVO way);
        bool HasWayConnectionByJobIds(int[] jobIds);

        DataSet FindAllFileOutputConnections();
        void InsertFileOutputConnection(FileOutputConnectionVO fileConnection);
        FileOutputConnectionVO FindFileOutputByCode(int id);
        void RemoveFileOutputConnection(int id);
        void UpdateFileOutputConnection(FileOutputConnectionVO fileOutput);
        void CheckFileOutputConnection(FileOutputConnectionVO fileOutput);

        DataSet FindAllDatabaseOutputConnections();
        void InsertDatabaseOutputConnection(DataBaseOutputConnectionVO dbConnection);
        DataBaseOutputConnectionVO FindDatabaseOutputByCode(int id);
        void RemoveDatabaseOutputConnection(int id);
        void UpdateDatabaseOutputConnection(DataBaseOutputConnectionVO dbOutput);
        void CheckDatabaseOutputConnection(DataBaseOutputConnectionVO dbOutput);

        List<long> FindAllConnectionIDsByTable(string tableName);
        bool TestToolConnection(ColdConnectionVO coldConnVO);
        bool TestConnectionBD(ConfigDatabaseConnectionVO config);
        List<string> GetEntryXML();
    }
}
