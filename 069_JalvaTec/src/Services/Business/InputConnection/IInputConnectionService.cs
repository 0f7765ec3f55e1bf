using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.Nullify;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.InputConnection;
using JalvaTec.Services.Business.TorrelioJob;
using System;
using System.Collections.Generic;

namespace JalvaTec.Services.Business.InputConnection {

    /// <summary>
    /// No explicit values: Texto is 0, Xml 1, Pdf 2 and Outros 3. Keep new members at the end.
    /// </summary>
    public enum DataBaseInputConnectionKind
    {
        Texto,
        Xml,
        Pdf,
        Outros
    }

    /// <summary>
    /// Row access to input tables. Connection settings live in the ConnectionData and
    /// ConnectionOutputData properties on the instance, while most row methods name the table per
    /// call. Row ids are int in the single-row SetProcessed and long in the list overload, GetById,
    /// FindExpiredRegister and SetInsertDate.
    /// </summary>
    public interface IDataBaseService : IBusinessService 
    {
        /// <summary>
        /// retorna uma series de linhas do banco baseado na tabela determinada
        /// </summary>
        /// <param name="tableName">nome da tabela</param>
        /// <param name="jobKeys">chaves as quais as linhas pertecem</param>
        /// <returns>o dataset com as linhas</returns>
        System.Data.DataSet RetrieveRows(string tableName, System.Collections.Generic.List<string> jobKeys);

        /// <summary>
        /// retorna uma series de linhas do banco baseado na tabela determinada
        /// </summary>
        /// <param name="tableName">nome da tabela</param>
        /// <param name="jobKey">chave a qual a linha pertence pertence</param>
        /// <returns>o dataset com as linhas</returns>
        System.Data.DataSet RetrieveRows(string tableName, string jobKey );

        /// <summary>
        /// Testa a conexao com a tabela passada como parametro
        /// </summary>
        /// <param name="tableName">nome da tabela</param>
        /// <returns>Se a conexao foi bem sucedida</returns>
        bool TestConnection(string tableName);

        /// <summary>
        /// Determina uma linha como processada
        /// </summary>
        /// <param name="id">Id da linha </param>
        /// <param name="tableName">tabela da linha</param>
        void SetProcessed(int id, string tableName);

        /// <summary>
        /// Determina uma lista de linhas como processada
        /// </summary>
        /// <param name="idList">lista de ids da linha </param>
        /// <param name="tableName">tabela da linha</param>
        void SetProcessed(List<long> idList, string tableName);


        /// <summary>
        /// Guarda uma linha do documento no banco
        /// </summary>
        /// <param name="tableName">Nome da tabela onde estao as linhas</param>
        /// <param name="document">documento a ser incluido</param>
        void InsertDataRow(string tableName, string document, int status, string job, string user, int kind, System.Text.Encoding encoding);

        /// <summary>
        /// Input-side settings. ConnectionOutputData holds the output-side ones.
        /// </summary>
        DataBaseInputConnectionVO ConnectionData { get; set; }
                
        /// <summary>
        /// Recupera informações da Connection output
        /// </summary>
        JalvaTec.Services.Business.OutputConnection.DataBaseOutputConnectionVO ConnectionOutputData { get; set; }

        /// <summary>
        /// Takes a complete query string rather than a table name and key.
        /// </summary>
        System.Data.DataSet GetDocument(string query);

        /// <summary>
        /// Validar se existe a coluna TXI_N_INSERTDATE na tabela
        /// </summary>
        /// <param name="tableName">nome da tabela</param>
        /// <returns>existe: true, caso contrário: false.</returns>
        bool HasInsertDateColumn(string tableName);

        /// <summary>
        /// Executar comando DDL
        /// </summary>
        /// <param name="command">comando</param>
        bool ExecuteDDLCommand(string command);

        /// <summary>
        /// Retorna o ultimo ID da linha que passou do periodo de retenção.
        /// </summary>
        /// <param name="retentionDays">parametro da quantidade de dias</param>
        /// <returns>Id da linha</returns>
        long FindExpiredRegister(long retentionDays);

        /// <summary>
        /// Retorna uma linha baseada no ID
        /// </summary>
        /// <param name="id">Id da linha</param>
        /// <returns>linha do banco</returns>
        System.Data.DataSet GetById(long id);

        /// <summary>
        /// Realiza a exclusão de decumentos da tabela, retornando o valor total da diferença das linhas deletadas.
        /// </summary>
        /// <param name="retentionDays">Parâmetro da quantidade de dias</param>
        /// <param name="maxRegs">Parametro com a quantidade máxima de linhas a ser deletada</param>
        /// <returns>O número de linhas deletadas</returns>
        long Delete(long retentionDays, long maxRegs);

        /// <summary>
        /// Set documento para processado caso a data de inserção seja maior que o período de retenção
        /// </summary>
        void SetInsertDate(long id, DateTime dateTime);
    }


    /// <summary>
    /// Manages input sources of three kinds, as the Find methods show: spool, file and database
    /// directories. ids are int here, while FindDocumentsInfoForNullify takes Int64 document ids.
    /// </summary>
    public interface IInputConnectionService : IBusinessService {
        
        /// <summary>
        /// Retorna a InputConnection VO com base no Id
        /// </summary>
        /// <param name="id">Id da InputConnection</param>
        /// <returns></returns>
        InputConnectionVO GetInputConnection(int id);

        /// <summary>
        /// Returns every input connection regardless of kind.
        /// </summary>
        System.Data.DataSet FindAll();


        void InsertInputConnection(InputConnectionVO input);

        /// <summary>
        /// Returns an int id, unlike InsertInputConnection, which returns nothing.
        /// </summary>
        int InsertOrGetInpuntConnection(InputConnectionVO input);


        void UpdateInputConnection(InputConnectionVO input);


        /// <summary>
        /// Takes an array of ids, so several connections are removed in one call.
        /// </summary>
        void RemoveInputConnections(int[] ids);


        void CheckInputConnection(InputConnectionVO input);

        /// <summary>
        /// Retorna todas os diretórios de spool.
        /// </summary>
        /// <returns>Dataset com os diretórios de spool.</returns>
        System.Data.DataSet FindAllSpoolInputConnection();

        /// <summary>
        /// Retorna todas os diretórios de arquivo.
        /// </summary>
        /// <returns>Dataset com os diretórios de arquivo.</returns>
        System.Data.DataSet FindAllFileInputConnection();

        /// <summary>
        /// Retorna todas os diretórios de banco de dados.
        /// </summary>
        /// <returns>Dataset com os diretórios de banco de dados.</returns>
        System.Data.DataSet FindAllDataBaseInputConnection();

        /// <summary>
        /// Busca uma configuração de acesso a banco de dados de acordo com a chave do documento de origem.
        /// De acordo com a chave do job (NDDIN_JOB_KEY), retorna o registro de premissa de banco (TORRELIO_INPUT_CONNECTION) correspondente.
        /// </summary>
        /// <param name="jobKey">A chave do job a ser procurada.</param>
        /// <returns>A configuração correspondente, ou null se não encontrada.</returns>
        InputConnectionVO FindDataBaseInputConnectionByJobKey(string jobKey);

        /// <summary>
        /// Retorna todas os diretórios de arquivo. exceto o informado e que não estão sendo utilizados por outro job
        /// Caso o trabalho job seja NFeJob, retorna apenas diretórios de arquivo.
        /// Caso contrario retorna diretorios de arquivo e Spool
        /// </summary>
        /// <returns>Dataset com os diretórios de entrada.</returns>
        System.Data.DataSet FindAllNotUsedsFileInputConnection(bool excludeNFeJob, int currentConnectionId, bool isEvent = false, bool isEntry = false);
        /// <summary>
        /// Default values of optional parameters are bound from the type the call is made through.
        /// Calls through this interface therefore pass false for isEvent and isEntry whatever
        /// defaults an implementation declares. This overload adds the entry job to the filter.
        /// </summary>
        System.Data.DataSet FindAllNotUsedsFileInputConnection(bool excludeNFeJob, int currentConnectionId, JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO job, bool isEvent = false, bool isEntry = false);
        /// <summary>
        /// Database and spool variants take only the connection id to leave out, with no job or
        /// event flags.
        /// </summary>
        System.Data.DataSet FindAllNotUsedsDataBaseInputConnection(int currentConnectionId);
        /// <summary>
        /// Spool counterpart of the database variant above.
        /// </summary>
        System.Data.DataSet FindAllNotUsedsSpoolInputConnection(int currentConnectionId);

        /// <summary>
        /// Cria uma entrada no inpuut connection para todo documento de evento processado
        /// </summary>
        /// <param name="job">TrabalhoXML processado</param>
        /// <param name="fileContent">Conteúdo evento</param>
        /// <param name="documentKey">Chave do documento</param>
        /// <param name="typeEvent">Tipo Evento</param>
        void CreateEventOnInputConnection(TORRELIOEletronicJobVO job, string fileContent, string documentKey, int typeEvent);

        /// <summary>
        /// Cria uma entrada no inpuut connection para todo documento de evento processado de inutilização
        /// </summary>
        /// <param name="job">TrabalhoXML processado</param>
        /// <param name="fileContent">Conteúdo evento</param>
        /// <param name="documentKey">Chave do documento</param>
        void CreatePedInuOnInputConnection(TORRELIOEletronicJobVO job, string fileContent, string documentKey);

        /// <summary>
        /// Cria uma entrada no inpuut connection para todo documento de evento processado de inutilização
        /// </summary>
        /// <param name="job">TrabalhoXML processado</param>
        /// <param name="fileContent">Conteúdo evento</param>
        /// <param name="documentKey">Chave do documento</param>
        void CreatePedCanInuOnInputConnection(TORRELIOEletronicJobVO job, string fileContent, string documentKey);

        /// <summary>
        /// Takes a TorrelioEntryJobVO, while the two Inu variants above take a
        /// TORRELIOEletronicJobVO.
        /// </summary>
        void CreatePedDfeOnInputConnection(TorrelioEntryJobVO job, string fileContent, string documentKey);

        /// <summary>
        /// Retorna uma configuração de acesso a arquivo baseado no seu caminho.
        /// </summary>
        /// <param name="path">Caminho físico da pasta de entrada.</param>
        InputConnectionVO FindFileInputConnectionByPath(string path);

        /// <summary>
        /// Cria uma entrada no inpuut connection para todo documento de evento processado
        /// </summary>
        /// <param name="job">TrabalhoXML processado</param>
        /// <param name="fileContent">Conteúdo evento</param>
        /// <param name="documentKey">Chave do documento</param>
        /// <param name="typeEvent">Tipo Evento</param>
        /// <param name="user">Chave do Usuario</param>
        void CreateEventOnInputConnection(TorrelioEntryJobVO job, string fileContent, string documentKey, int typeEvent, string user);

        /// <summary>
        /// Retorno dos dados para preencher o FormNullify
        /// </summary>
        /// <param name="documentIds">identificação do documento(Campo: NDDOUT_ID NDDOUTH_OUTH_ID)</param>
        NullifyDataVO FindDocumentsInfoForNullify(Int64[] documentIds);
    }

}
