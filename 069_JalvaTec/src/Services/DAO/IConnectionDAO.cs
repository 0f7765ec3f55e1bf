using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Connection.InputConnection;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Cold;
using JalvaTec.eForms.Services.Business.Nullify;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Core.DAO;

namespace JalvaTec.Services.DAO
{
    /// <summary>
    /// Interface for the DAO of ConnectionVO.
    /// </summary>
    public interface IConnectionDAO : IDatabaseDAO
    {

        /// <summary>
        /// Insert a ConnectionVO.
        /// </summary>
        /// <param name="objConnection">objConnection</param>
        int AddConnection(ConnectionVO objConnection);

        /// <summary>
        /// Update a ConnectionVO.
        /// </summary>
        /// <param name="objConnection">objConnection</param>
        void UpdateConnection(ConnectionVO objConnection);

        /// <summary>
        /// Remove a ConnectionVO.
        /// </summary>
        /// <param name="ids">ids</param>
        void RemoveConnections(int[] ids);

        /// <summary>
        /// Insert a ColdConnectionVO.
        /// </summary>
        /// <param name="objColdConnection">objColdConnection</param>
        int AddColdConnection(ColdConnectionVO objColdConnection);

        /// <summary>
        /// Get a data row from the ColdConnectionVO.
        /// </summary>
        /// <param name="id">id</param>
        System.Data.DataSet GetColdConnection(int id);

        /// <summary>
        /// Update a ColdConnectionVO.
        /// </summary>
        /// <param name="objColdConnection">objColdConnection</param>
        void SetColdConnection(ColdConnectionVO objColdConnection);

        /// <summary>
        /// Remove a ColdConnectionVO.
        /// </summary>
        /// <param name="id">id</param>
        void RemoveColdConnection(int id);

        /// <summary>
        /// Find all ColdConnections
        /// </summary>
        System.Data.DataSet FindAllColdConnections();

        /// <summary>
        /// Find all cold database
        /// </summary>
        /// <returns></returns>
        List<DataBaseConnectionVO> FindAllColdDatabase();

        /// <summary>
        /// Find all ColdConnections for the process manager
        /// </summary>
        System.Data.DataSet FindAllColdConnectionsForProcessManager();

        /// <summary>
        /// Overload without a filter. The overload below also returns every connection when its ids
        /// list is null or empty.
        /// </summary>
        List<ColdConnectionVO> GetColdConnectionList();

        /// <summary>
        /// Gets a list of ColdConnectionVO.
        /// </summary>
        /// <param name="ids">
        /// If null or empty, all connections will be returned.
        /// </param>
        /// <returns>
        /// A list of ColdConnectionVO.
        /// </returns>
        List<ColdConnectionVO> GetColdConnectionList(List<int> ids);

        /// <summary>
        /// Searches for a specific ColdConnection instance.
        /// </summary>
        /// <param name="id">id</param>
        ColdConnectionVO FindColdConnection(int id);

        /// <summary>
        /// Searches for ColdConnections instances by user and password.
        /// </summary>
        /// <param name="user">
        /// Can be null or empty. If null or empty, this condition is not used in the search argument.
        /// </param>
        /// <param name="password">
        /// Can be null or empty. If null or empty, this condition is not used in the search argument.
        /// </param>
        /// <returns>
        /// Tuple with the result of the search. Item1 is the connection id and Item2 is the connection address.
        /// </returns>
        List<Tuple<int, string>> FindColdConnectionIdsByUserAndPassword(string user, string password);


        /// <summary>
        /// Returns void, so no verdict comes back as a value.
        /// </summary>
        void CheckConnectionForDelete(int id);



        /// <summary>
        /// Looks up by connection id and returns only a string. FindColdConnection(id, true) is the
        /// call that loads metadata into the VO.
        /// </summary>
        string FindMetadataFile(int connectionId);

        /// <summary>
        /// Searches for a specific ColdConnection instance.
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="loadMetadata">
        /// Indicating whether the metadata must be loaded.
        /// </param>
        ColdConnectionVO FindColdConnection(int id, bool loadMetadata);

        /// <summary>
        /// Gets all cold connections.
        /// </summary>
        /// <param name="userIDs"></param>
        /// <returns></returns>
        List<int> FindAllColdConnectionIds(List<int> userIDs);

        /// <summary>
        /// Takes the same userIDs list as FindAllColdConnectionIds and also returns ids only.
        /// </summary>
        List<int> FindAllColdConnectionIdsAllowed(List<int> userIDs);

        /// <summary>
        /// Update a ColdMetadataVO.
        /// </summary>
        /// <param name="alterMetadata">alterMetadata</param>
        /// <param name="metadataXml">metadataXml</param>
        void UpdateMetadata(ColdMetadataVO alterMetadata, string metadataXml);

        /// <summary>
        /// Returns ColdDatabaseConnectionVO items, not the ColdConnectionVO items that
        /// GetColdConnectionList returns.
        /// </summary>
        List<ColdDatabaseConnectionVO> GetCompiledColdConnections();

        /// <summary>
        /// The form, DPS, FPS, NFe, MDFe and CTe groups share one naming pattern. FindAll and
        /// Get(id) return an untyped DataSet, while Find(id) returns the typed VO.
        /// </summary>
        DataSet FindAllFormsConnections();

        List<FormConnectionVO> GetAllFormsConnections();

        DataSet FindAllActiveFormsConnections();

        /// <summary>
        /// Returns void, unlike AddConnection and AddColdConnection, so any generated id is not
        /// handed back by this call.
        /// </summary>
        void AddFormConnection(FormConnectionVO objFormConnection);

        DataSet GetFormConnection(int id);

        void SetFormConnection(FormConnectionVO objFormConnection);

        void RemoveFormConnection(int id);

        FormConnectionVO FindFormsConnection(int id);
        /// <summary>
        /// Looks up by address instead of by id.
        /// </summary>
        FormConnectionVO FindFormByAddress(string address);

        DataSet FindAllDPSConnections();

        void AddDPSConnection(DPSConnectionVO objDPSConnection);

        DataSet GetDPSConnection(int id);

        void SetDPSConnection(DPSConnectionVO objDPSConnection);

        void RemoveDPSConnection(int id);

        DPSConnectionVO FindDPSConnection(int id);

        DataSet FindAllFPSConnections();

        void AddFPSConnection(FPSConnectionVO objFPSConnection);

        DataSet GetFPSConnection(int id);

        void SetFPSConnection(FPSConnectionVO objFPSConnection);

        void RemoveFPSConnection(int id);

        FPSConnectionVO FindFPSConnection(int id);

        void AddNfeConnection(NfeConnectionVO objNfeConnection);

        DataSet GetNfeConnection(int id);

        void SetNfeConnection(NfeConnectionVO objNfeConnection);

        void RemoveNfeConnection(int id);

        DataSet FindAllNfeConnections();

        List<NfeConnectionVO> GetAllNfeConnection();
        /// <summary>
        /// UF and tpAmb are passed as strings here. FindNfeByCabUFAmbient takes the UF and
        /// environment as int codes.
        /// </summary>
        List<NfeConnectionVO> FindAllNfeConnectionsByUF(string UF, string tpAmb);

        NfeConnectionVO FindNfeByCode(int id);

        int FindNfeConnectionByLogDocId(long logDocId);

        /// <summary>
        /// Overloads are chosen by the fourth argument: ProcessorEnum here, bool isCancel below. If
        /// no contingencyConnectionsIds are given, the params array arrives empty, not null.
        /// </summary>
        NfeConnectionVO FindNfeByCabUFAmbient(string cabVersion, int ufCode, int ambType, ProcessorEnum proc, params int[] contingencyConnectionsIds);

        NfeConnectionVO FindNfeByCabUFAmbient(string cabVersion, int ufCode, int ambType, bool isCancel, params int[] contingencyConnectionsIds);

        NfeConnectionVO FindNfeSVRSByAmbient(int ambType);

        /// <summary>
        /// MDFe counterpart of the NFe lookup that takes a ProcessorEnum. The bool isCancel
        /// overload further down takes no contingencyConnectionsIds at all.
        /// </summary>
        MdfeConnectionVO FindMdfeByCabUFAmbient(string cabVersion, int ufCode, int ambType, ProcessorEnum proc, params int[] contingencyConnectionsIds);

        /// <summary>
        /// Returns void, so any decoded settings can only reach the caller through the nfe
        /// argument.
        /// </summary>
        void DecodeNFeConnectionConfigXml(string configXml, NfeConnectionVO nfe);

        void UpdateQrcodeColumnsMDFe();

        void CreateQrCodeColumnsMDFe();

        void AddMdfeConnection(MdfeConnectionVO objCteConnection);

        DataSet GetMdfeConnection(int id);

        List<MdfeConnectionVO> GetAllMdfeConnections();

        /// <summary>
        /// connectionID is a long here, while other connection ids in this interface are int. An
        /// int id widens implicitly.
        /// </summary>
        void InsertConnectionStatus(long connectionID, string certName, int status, string connectionName);

        void SetMdfeConnection(MdfeConnectionVO objCteConnection);

        void RemoveMdfeConnection(int id);

        DataSet FindAllMdfeConnections();

        List<MdfeConnectionVO> FindAllMdfeConnectionsByUF(string UF, string tpAmb);

        MdfeConnectionVO FindMdfeByCode(int id);

        /// <summary>
        /// Unlike the overload above, this one has no params array, so contingency connections
        /// cannot be passed.
        /// </summary>
        MdfeConnectionVO FindMdfeByCabUFAmbient(string cabVersion, int ufCode, int ambType, bool isCancel);

        void DecodeMDFeConnectionConfigXml(string configXml, MdfeConnectionVO mdfe);

        void AddCteConnection(CteConnectionVO objCteConnection);

        DataSet GetCteConnection(int id);

        void SetCteConnection(CteConnectionVO objCteConnection);

        void RemoveCteConnection(int id);

        DataSet FindAllCteConnections();

        CteConnectionVO FindCteByCode(int id);

        /// <summary>
        /// Differs from FindMdfeByCode only in letter case. C# treats them as two members, so every
        /// implementation must provide both.
        /// </summary>
        MdfeConnectionVO FindMDFeByCode(int id);

        /// <summary>
        /// An int passed as the fourth argument, even a literal 0, binds to
        /// contingencyConnectionsIds of the overload below rather than to proc. Pass a
        /// ProcessorEnum value to select this one.
        /// </summary>
        CteConnectionVO FindCteByCabUFAmbient(string cabVersion, int ufCode, int ambType, ProcessorEnum proc, params int[] contingencyConnectionsIds);
        
        CteConnectionVO FindCteByCabUFAmbient(string cabVersion, int ufCode, int ambType, params int[] contingencyConnectionsIds);
        
        void DecodeCTeConnectionConfigXml(string configXml, CteConnectionVO cte);

        List<CteConnectionVO> GetAllCteConnections();

        bool ExistColumn(string tableName, string columnName);

        bool ExistOutput(string uf, string tpAmb);

        void CreateQrCodeColumnsCTe();

        void CreateOutputNFe(string tpAmb);

        /// <summary>
        /// Returns only an id. FindFileInputConnectionByPath returns the whole InputConnectionVO.
        /// </summary>
        int FindInputConnectiobByPath(string inputFilePath);

        DataSet GetInputConnection(int id);

        void InsertInputConnection(InputConnectionVO input);

        void UpdateInputConnection(InputConnectionVO input);

        void RemoveInputConnections(int[] ids);

        InputConnectionVO FindInputConnectionById(int id);

        DataSet FindAllSpoolInputConnection();

        DataSet FindAllNotUsedsSpoolInputConnection(int currentConnectionId);

        DataSet FindAllDataBaseInputConnection();

        /// <summary>
        /// Returns a single connection for the job key, not a list.
        /// </summary>
        InputConnectionVO FindDataBaseInputConnectionByJobKey(string jobKey);

        DataSet FindAllNotUsedsDataBaseInputConnection(int currentConnectionId);

        /// <summary>
        /// Retorna todas as conexões de entrada que são do tipo arquivo.
        /// </summary>
        /// <returns></returns>
        DataSet FindAllFileInputConnection();

        /// <summary>
        /// Retorna todas as conexões de arquivo que não estão sendo usadas por outro job.
        /// </summary>
        /// <param name="excludeNFeJob"> Indica se deve excluir conexões de entrada de jobs de NFe da lista. </param>
        /// <param name="currentConnectionId"> Id de conexão atual. </param>
        /// <param name="isEvent"> Indica se é conexão de evento. </param>
        /// <param name="isEntry"> Indica se é conexão de entrada. </param>
        /// <returns></returns>
        DataSet FindAllNotUsedsFileInputConnection(bool excludeNFeJob, int currentConnectionId, bool isEvent, bool isEntry);

        /// <summary>
        /// Retorna todas as conexões de entrada que são do tipo arquivo.
        /// </summary>
        /// <param name="excludeNFeJob"> Indica se deve excluir conexões de entrada de jobs de NFe da lista. </param>
        /// <param name="currentConnectionId"> Id de conexão atual. </param>
        /// <param name="job"> Job de entrada. </param>
        /// <param name="isEvent"> Indica se é conexão de evento. </param>
        /// <param name="isEntry"> Indica se é conexão de entrada. </param>
        /// <returns></returns>
        DataSet FindAllNotUsedsFileInputConnection(bool excludeNFeJob, int currentConnectionId, JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO job, bool isEvent, bool isEntry);

        DataSet GetTORRELIOLinkComponent(int id, int groupid);

        WayConnectionVO FindWayConnectionByCode(long id);

        List<WayConnectionVO> FindAllWayConnections();

        /// <summary>
        /// Filter values are passed as plain strings, including poolerDays. The overload below
        /// takes typed dates, a filter dictionary and job ids.
        /// </summary>
        DataSet FindFromMasterTable(string masterTableName, string poolerDays, string fieldName, string assertment);

        DataSet FindFromMasterTable(WayConnectionVO wayConnection, IDictionary<string, object> filterValues, DateTime creationDateFrom, DateTime creationDateTo, long[] jobIdList);

        /// <summary>
        /// The result is keyed by log document id, so an id repeated in logDocIds can appear only
        /// once in the dictionary.
        /// </summary>
        Dictionary<long, string> GetDocumentKeys(List<long> logDocIds, WayConnectionVO wayConnection);

        /// <summary>
        /// Utilizada para recuperar o status do documento atrelado na tabela "master" de um documento cortado. 
        /// Atráves do Id do documento na tabela "detail".
        /// </summary>
        /// <param name="itemId">Id do documento</param>
        /// <param name="wayConnection">Wayconnection</param>
        /// <returns>
        ///  Retorna um Dicionário:<br/> 
        /// Key: Id do documento.<br/>
        /// Value: Status do documento.
        /// </returns> 
        Dictionary<long, List<JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum>> GetMasterTableItemStatus(long itemId, WayConnectionVO wayConnection);

        /// <summary>
        /// Takes the master id and returns ids found in the child table, the reverse direction of
        /// GetMasterTableItemStatus.
        /// </summary>
        List<long> FindDocumentIdsFromChildTable(WayConnectionVO wayConn, long masterId);

        /// <summary>
        /// Boolean form. GetWayDocumentParcelPendingStatus returns the status as a string for the
        /// same logDocID.
        /// </summary>
        bool GetWayDocumentParcelPending(long logDocID);

        string GetWayDocumentParcelPendingStatus(long logDocID);

        void InsertWayConnection(WayConnectionVO way);

        void UpdateWayConnection(WayConnectionVO way);

        /// <summary>
        /// Takes the whole VO, while the other Remove and Delete members here take an id.
        /// </summary>
        void DeleteWayConnection(WayConnectionVO way);

        /// <summary>
        /// Método para contar a quantidade de conexões já existentes para os Jobs definidos na lista de parâmetros.
        /// </summary>
        /// <param name="jobIds">Array de id de Jobs.</param>
        /// <returns>Quantidade de conexões envolvidas com os Jobs passados como parâmetro.</returns>
        int CountWayConnectionsByJobIds(int[] jobIds);

        /// <summary>
        /// Retorna todas as conexões de saída do tipo arquivo do banco de dados.
        /// </summary>
        /// <returns></returns>
        DataSet FindAllFileOutputConnections();

        /// <summary>
        /// Adiciona uma conexão de saída do tipo arquivo ao banco de dados.
        /// </summary>
        /// <param name="fileConnection"></param>
        void InsertFileOutputConnection(FileOutputConnectionVO fileConnection);

        /// <summary>
        /// Retorna os dados de uma conexão de saída do tipo arquivo.
        /// </summary>
        /// <param name="id"> Id da conexão. </param>
        /// <returns></returns>
        FileOutputConnectionVO FindFileOutputByCode(int id);

        /// <summary>
        /// Remove uma conexão de saída do tipo arquivo do banco de dados.
        /// </summary>
        /// <param name="id"> Id da conexão. </param>
        void RemoveFileOutputConnection(int id);
        
        /// <summary>
        /// Atualiza os dados de uma conexão de arquivo de saída.
        /// </summary>
        /// <param name="fileOutput"> Conexão de saída do tipo arquivo. </param>
        void UpdateFileOutputConnection(FileOutputConnectionVO fileOutput);

        /// <summary>
        /// Retorna todas as conexões de saída do tipo banco de dados.
        /// </summary>
        /// <returns></returns>
        DataSet FindAllDatabaseOutputConnections();

        /// <summary>
        /// Adiciona uma conexão de saída do tipo banco de dados ao banco de dados.
        /// </summary>
        /// <param name="dbConnection"></param>
        void InsertDatabaseOutputConnection(DataBaseOutputConnectionVO dbConnection);

        /// <summary>
        /// Retorna os dados de uma conexão de saída do tipo banco de dados.
        /// </summary>
        /// <param name="id"> Id da conexão. </param>
        /// <returns></returns>
        DataBaseOutputConnectionVO FindDatabaseOutputByCode(int id);

        /// <summary>
        /// Remove uma conexão de saída do tipo banco de dados do banco de dados.
        /// </summary>
        /// <param name="id"> Id da conexão. </param>
        void RemoveDatabaseOutputConnection(int id);

        /// <summary>
        /// Atualiza os dados de uma conexão do tipo banco de dados de saída.
        /// </summary>
        /// <param name="dbOutput"> Conexão de saída do tipo banco de dados. </param>
        void UpdateDatabaseOutputConnection(DataBaseOutputConnectionVO dbOutput);

        /// <summary>
        /// Retorna todos os ids de conexões de saída que utilizam tabelas do tipo paralelo, onde o nome da tabela
        /// é igual ao parâmetro passado.
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        List<long> FindAllConnectionIDsByTable(string tableName);

        /// <summary>
        /// Path lookup that returns the full VO. FindInputConnectiobByPath returns only an int.
        /// </summary>
        InputConnectionVO FindFileInputConnectionByPath(string path);

        List<string> GetEntryXML();

        /// <summary>
        /// Takes all document ids at once and returns one NullifyDataVO for the whole array, not
        /// one per id.
        /// </summary>
        NullifyDataVO FindDocumentsInfoForNullify(long[] documentIds);

        void UpdateQrcodeColumnsCTe();
    }
}
