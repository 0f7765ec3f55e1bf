using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;

namespace JalvaTec.Services.DAO.Core
{
	/// <summary>
	/// Descrição resumida de ProcessDAOImpl.
	/// </summary>
	public abstract partial class AbstractProcessDAOImpl : AbstractDAOImpl, IProcessDAO
	{
		/// <summary>
		/// Preenche o VO Process que será retornado pelos componentes de recuperação.
		/// </summary>
		/// <param name="dr">Linha do DataTable</param>
		/// <param name="process">Processo a ser preenchido</param>
		/// <param name="inRecovery">Ambiente de recuperação ou coleta?</param>
		protected void FillProcess(DataRow dr, NewProcessVO process, bool inRecovery = false)
		{
			//Verifica se os valores foram criados e preenche a classe
			process.ProcessID = GetLong(dr["PROCESSID"]);
			// Every column read here without a Columns.Contains check must be selected by each
			// query that feeds this method: PROCESSID, KIND, CONNECTIONID, ENDDATE,
			// REGISTRYPROCESSID, PROCESSDATAID, PRINTERID, JOBID, STARTDATE, PROCESSSTATUS,
			// LOGDOCID and DOCSEARCHPROTOCOL. KIND is read first because the RETXML and
			// DOCUMENTLEGACY branches below depend on ProcessorType.
			process.ProcessorType = (ProcessorEnum)Convert.ToInt64(dr["KIND"]);

			//Conexão de saída
			if (dr["CONNECTIONID"] != System.DBNull.Value)
				process.ConnectionID = Convert.ToInt32(dr["CONNECTIONID"]);

			//XML de retorno
			if (dr.Table.Columns.Contains("RETXML"))
			{
				// The return XML is loaded except on a recovery read while ShortMemory is set. In
				// that case AutXml keeps whatever value it already had.
				if (!inRecovery || !RegConfig.Instance.ShortMemory)
				{
					// The two cold-update kinds never receive AutXml, even when RETXML has a
					// value.
					if(process.ProcessorType != ProcessorEnum.ColdUpdateReplaced && process.ProcessorType != ProcessorEnum.ColdUpdateVoided)
						if (dr["RETXML"] != System.DBNull.Value)
							process.AutXml = Convert.ToString(dr["RETXML"]);
				}
			}

			//Fim do processamento
			if (dr["ENDDATE"] != DBNull.Value)
				process.EndDate = Convert.ToDateTime(dr["ENDDATE"]);

			//Número do Registro que gerou o processamento
			if (dr["REGISTRYPROCESSID"] != DBNull.Value)
				process.RegistryProcessID = Convert.ToInt32(dr["REGISTRYPROCESSID"]);

			//Cadastro de dados do processamento
			if (dr["PROCESSDATAID"] != DBNull.Value)
				process.ProcessDataID = Convert.ToInt32(dr["PROCESSDATAID"]);

			//Impressora
			if (dr["PRINTERID"] != DBNull.Value)
				process.PrinterID = Convert.ToInt32(dr["PRINTERID"]);

			//Chave do documento
			if (dr.Table.Columns.Contains("ACCESSKEY"))
				process.DocumentKey = HelperXml.GetCompleteDocumentKey(dr);

            //Nome do arquivo de entrada
            if(dr.Table.Columns.Contains("PROCESSFILENAME"))
				process.InputFileName = Convert.ToString(dr["PROCESSFILENAME"]);

			//Job gerador
			process.JobID = Convert.ToInt32(dr["JOBID"]);

			//Início do processamento
			process.StartDate = Convert.ToDateTime(dr["STARTDATE"]);

			//Status
			process.Status = (NewProcessStatus)Convert.ToInt32(dr["PROCESSSTATUS"]);

			//Documento legado
			if (dr.Table.Columns.Contains("DOCUMENTLEGACY"))
			{
				// This uses the same rule as RETXML: recovery reads with ShortMemory set skip the
				// legacy document.
				if (!inRecovery || !RegConfig.Instance.ShortMemory)
				{
					//Com base no tipo de processamento, preenche o documento original ou o documento legado
					if (process.ProcessorType == ProcessorEnum.Registry
						||
						process.ProcessorType == ProcessorEnum.RegistryEvent)
					{
						// Registry and RegistryEvent keep DOCUMENTLEGACY in OriginalDocument.
						// Every other kind gets it in Document, plus ExtraDoc when that column is
						// selected.
						process.OriginalDocument = Convert.ToString(dr["DOCUMENTLEGACY"]);
					}
					else
					{
						process.Document = Convert.ToString(dr["DOCUMENTLEGACY"]);
						//Cancelamentos têm informações adicionais
						if (dr.Table.Columns.Contains("EXTRADOC"))
							process.ExtraDoc = Convert.ToString(dr["EXTRADOC"]);
					}
				}
			}

			//Eventos
			if (dr.Table.Columns.Contains("EVENTID") && !dr.IsNull("EVENTID"))
			{
				// A non-null EVENTID requires TPEVENTO and NSEQ in the same row. Only the events
				// query selects them, and its LEFT JOIN leaves EVENTID null for processes with no
				// event, so this block is skipped for them.
				process.EventID = Convert.ToInt64(dr["EVENTID"]);
				process.EventType = (EventEnum)Convert.ToInt32(dr["TPEVENTO"]);
				// Convert.ToInt16 throws OverflowException for an NSEQ outside the short range,
				// and InvalidCastException for a DBNull value.
				process.EventSequentialNumber = Convert.ToInt16(dr["NSEQ"]);
			}

			//ID do Documento no LOGDOCUMENT
			if(!dr.IsNull("LOGDOCID"))
				process.LogDocId = Convert.ToInt64(dr["LOGDOCID"]);

			 //Protocolo criado
			if (!dr.IsNull("DOCSEARCHPROTOCOL"))
				process.DocSearchProtocol = Convert.ToString(dr["DOCSEARCHPROTOCOL"]);
		}

		/// <summary>
		/// Procura por Hash da Via + Conector para saber se a via já não foi emitida por outro registro/conector
		/// </summary>
		/// <param name="hashCode">Código Hash</param>
		/// <returns>ID encontrado, -1 se não encontrado</returns>
		public long FindWayProcessorByHashCode(int hashCode, WayConnectionVO wcvo)
		{
			// The lookup goes against the master table of the given connection, with the hash
			// written into the text as an integer literal.
			string SQL = "SELECT ID FROM " + wcvo.MasterTableName + " WHERE HASHCODE = " + hashCode.ToString();
			object oId = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, SQL);

			// A null scalar means no copy with this hash exists in that table, so -1 is returned.
			// Otherwise the row's ID is returned.
			if (oId == null)
				return -1;
			else
				return this.GetInt(oId);
		}
		/// <summary>
		/// Insere a Via impressa na tabela de historico do TBWAY para verificação de duplicidade
		/// </summary>
		/// <param name="ctxWay">Contexto da ctxWay</param>
		public void InsertPrintControlDocument(PrintControlDocumentContext ctxWay)
		{
			//Trata-se de objeto que se quer atualizar?
			GetIDWayInserted(ctxWay);

			// A positive TbWayId means a TBWAYDOCUMENT row already exists for this LOGDOCID. When
			// NumBoletos is null, that existing row is left unchanged and no parcels are touched.
			if (ctxWay.TbWayId != null && ctxWay.TbWayId > 0)
			{
				if (ctxWay.NumBoletos != null)
				{
					UpdatePrintControlDocument(ctxWay);
					// Pending parcels are removed after the update so that the regeneration below
					// numbers them again from 1. Without this, each reprint would add a second set
					// of parcel rows.
					DeletePrintControlDocumentParcels(ctxWay);
				}
			}
			else
			{
				// New copies always start with STATUS 0. UpdatePrintControlDocument never changes
				// STATUS afterwards.
				string SQL = @"INSERT INTO TBWAYDOCUMENT (LOGDOCID, WAYID, XMLDATA, STATUS, BOLPARCELTOT) VALUES({0}LOGDOCID, {0}WAYID, {0}XMLDATA, 0, {0}BOLPARCELTOT)";

				SQL = string.Format(SQL, dbProvider.DBParameterPrefix());
				DataBaseParameters dbParameters = new DataBaseParameters();

				// The SQL prefix comes from dbProvider while the parameters come from
				// ctxWay.Provider. Both must target the same database kind for the names to bind.
				dbParameters.Add(ctxWay.Provider.CreateParameter("LOGDOCID", ctxWay.DocumentId, System.Data.ParameterDirection.Input, System.Data.DbType.Int64));
				dbParameters.Add(ctxWay.Provider.CreateParameter("WAYID", ctxWay.WayId, System.Data.ParameterDirection.Input, System.Data.DbType.Int64));
				dbParameters.Add(ctxWay.Provider.CreateParameter("XMLDATA", ctxWay.XmlData, System.Data.ParameterDirection.Input, System.Data.DbType.String));
				dbParameters.Add(ctxWay.Provider.CreateParameter("BOLPARCELTOT", ctxWay.NumBoletos, System.Data.ParameterDirection.Input, System.Data.DbType.Int32));

				DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, SQL, dbParameters, false);
			}

			if (ctxWay.NumBoletos != null)
			{
				//Pega novamente o ID do Way para inserir as Parcelas
				GetIDWayInserted(ctxWay);
				InsertOrUpdatePrintControlDocumentParcels(ctxWay);
			}
		}

		/// <summary>
		/// Insere os dados da base cadastrada no conector de banco de dados de entrada
		/// </summary>
		/// <param name="documentData">Dados do documento</param>
		/// <param name="jobKey">Chave do Job</param>
		/// <param name="jobId">ID do Job</param>
		public void InsertDatabaseInput(string documentData, string jobKey, long jobId)
		{
			string tableSQL = @"SELECT TABLENAME FROM TBDATABASEINPUTCONNECTION DIC 
                                              INNER JOIN TBNDDJOB JOB ON INPUTCONNECTIONID = DIC.ID
                                              WHERE JOB.ID = {0}JOBID";
			tableSQL = string.Format(tableSQL, dbProvider.DBParameterPrefix());

			DataBaseParameters dbParameters = new DataBaseParameters();

			dbParameters.Add("JOBID", jobId);

			// The ?? fallback applies only when no job row matches. A row whose TABLENAME is NULL
			// returns DBNull, not null, so no fallback happens.
			object tableName = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, tableSQL, dbParameters) ?? "tbdatabaseinput";

			// The table name goes into the text directly because identifiers cannot be passed as
			// command parameters.
			string SQL = string.Format("INSERT INTO {0}", tableName);

			SQL += @"(DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND, INSERTDATE)
                                    VALUES
                                ({0}DOCUMENTDATA, {0}STATUS, {0}JOB, {0}DOCUMENTUSER, {0}KIND, {0}INSERTDATE)".Trim();

			// The document is stored as UTF-8 bytes. A null documentData makes GetBytes throw
			// before anything is written.
			byte[] bytesDocumentData = System.Text.Encoding.UTF8.GetBytes(documentData);

			// The prefix is formatted only after the column list is appended, so every {0}
			// placeholder in it is replaced.
			SQL = string.Format(SQL, dbProvider.DBParameterPrefix());

			// A fresh collection is used so the JOBID parameter from the lookup is not sent with
			// the insert.
			dbParameters = new DataBaseParameters();

			dbParameters.Add("DOCUMENTDATA", bytesDocumentData);
			dbParameters.Add("STATUS", 0);
			dbParameters.Add("JOB", jobKey);
			dbParameters.Add("DOCUMENTUSER", null);
			dbParameters.Add("KIND", 1);//integrado
			dbParameters.Add("INSERTDATE", null);

			DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, SQL, dbParameters, false);
		}

		/// <summary>
		/// Insere os registro de controle das parcelas do documento
		/// </summary>
		/// <param name="ctxWay">Contexto da ctxWay</param>
		public void InsertOrUpdatePrintControlDocumentParcels(PrintControlDocumentContext ctxWay)
		{
			//Insere as parcelas do documento
			string SQL = @"INSERT INTO TBWAYDOCUMENTPARCELPENDING (TBWAYID, LOGDOCID, NUMPARCEL) VALUES({0}TBWAYID, {0}LOGDOCID, {0}NUMPARCEL)";

			SQL = string.Format(SQL, dbProvider.DBParameterPrefix());

			// Parcels are numbered 1 to NumBoletos inclusive. For example, NumBoletos = 3 inserts
			// NUMPARCEL 1, 2 and 3. A null, zero or negative count inserts nothing, because the
			// lifted comparison with null is false.
			for (int i = 1; i <= ctxWay.NumBoletos; i++)
			{
				DataBaseParameters dbParameters = new DataBaseParameters();

				dbParameters.Add(ctxWay.Provider.CreateParameter("TBWAYID", ctxWay.TbWayId, System.Data.ParameterDirection.Input, DbType.Int64));
				dbParameters.Add(ctxWay.Provider.CreateParameter("LOGDOCID", ctxWay.DocumentId, System.Data.ParameterDirection.Input, DbType.Int64));//ID do documento legado
				dbParameters.Add(ctxWay.Provider.CreateParameter("NUMPARCEL", i, System.Data.ParameterDirection.Input, DbType.Int32));//número da Parcela

				DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, SQL, dbParameters, false);
			}
		}

		/// <summary>
		/// Deleta as parcelas do documento
		/// </summary>
		/// <param name="ctxWay">Contexto da ctxWay</param>
		private void DeletePrintControlDocumentParcels(PrintControlDocumentContext ctxWay)
		{
			// This deletes every pending parcel of the document under this way row, whatever its
			// number.
			string SQL = @"DELETE FROM TBWAYDOCUMENTPARCELPENDING WHERE LOGDOCID = {0}LOGDOCID AND TBWAYID = {0}TBWAYID";

			SQL = string.Format(SQL, dbProvider.DBParameterPrefix());

			DataBaseParameters dbParameters = new DataBaseParameters();

			dbParameters.Add(ctxWay.Provider.CreateParameter("LOGDOCID", ctxWay.DocumentId, System.Data.ParameterDirection.Input, DbType.Int64));//ID do documento legado
			dbParameters.Add(ctxWay.Provider.CreateParameter("TBWAYID", ctxWay.TbWayId, System.Data.ParameterDirection.Input, DbType.Int64));
			
			DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, SQL, dbParameters, false);
		}

		/// <summary>
		/// Pega o ID do TBWay inserido na operação anterior dentro da mesma transação
		/// </summary>
		/// <param name="ctxWay">Contexto da ctxWay</param>
		private void GetIDWayInserted(PrintControlDocumentContext ctxWay)
		{
			//Só executa se ainda não houver o ID da tabela TBWay mantida no objeto de contexto
			if (ctxWay.TbWayId == null || ctxWay.TbWayId.Value <= 0)
			{
				string prefix = dbProvider.DBParameterPrefix();

				//Pega o ID que acabou de ser gravado para inserir as parcelas
				DataBaseParameters dbParamsSelect = new DataBaseParameters(DatabaseContext.Instance.Provider);
				IDataParameter paramLogDoc = dbProvider.CreateParameter("LOGDOCID", ctxWay.DocumentId, System.Data.ParameterDirection.Input, System.Data.DbType.Int64);
				dbParamsSelect.Add(paramLogDoc);

				string sqlSelect = @"SELECT ID FROM TBWAYDOCUMENT WHERE LOGDOCID = {0}LOGDOCID";

				sqlSelect = string.Format(sqlSelect, prefix);

				// When no row matches, the scalar is null, Convert.ToInt64 turns it into 0, and
				// callers treat 0 as "no row yet". The query reads a single ID, so it relies on
				// one TBWAYDOCUMENT row per LOGDOCID.
				ctxWay.TbWayId = Convert.ToInt64(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlSelect, dbParamsSelect));
			}
		}
		/// <summary>
		/// Deleta as parcelas específicas 
		/// </summary>
		/// <param name="ctxWay">Contexto da ctxWay</param>
		public void DeleteParcelPrintControlDocument(PrintControlDocumentContext ctxWay)
		{
			// This runs one DELETE per listed parcel number, inside the caller's transaction. It
			// is keyed by LOGDOCID and NUMPARCEL only, not TBWAYID. An empty list deletes nothing.
			foreach (int? n in ctxWay.ParcelToDelete)
			{
				string SQL = @"DELETE FROM TBWAYDOCUMENTPARCELPENDING WHERE LOGDOCID = {0}LOGDOCID AND NUMPARCEL = {0}NUMPARCEL";

				SQL = string.Format(SQL, dbProvider.DBParameterPrefix());

				DataBaseParameters dbParameters = new DataBaseParameters();

				dbParameters.Add(ctxWay.Provider.CreateParameter("LOGDOCID", ctxWay.DocumentId, System.Data.ParameterDirection.Input, DbType.Int64));
				dbParameters.Add(ctxWay.Provider.CreateParameter("NUMPARCEL", n, System.Data.ParameterDirection.Input, DbType.Int64));

				DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, SQL, dbParameters, false);
			}
		}

		/// <summary>
		/// Atualiza o controle de documentos de impressão
		/// </summary>
		/// <param name="ctxWay">Contexto da ctxWay</param>
		public void UpdatePrintControlDocument(PrintControlDocumentContext ctxWay)
		{
			string prefix = dbProvider.DBParameterPrefix();
			DataBaseParameters dbParams = new DataBaseParameters(DatabaseContext.Instance.Provider);
			// The update is keyed only by LOGDOCID and rewrites WAYID, XMLDATA and BOLPARCELTOT,
			// leaving STATUS as it was.
			string sql = @"
                UPDATE TBWAYDOCUMENT
                SET WAYID = {0}WAYID,
                    XMLDATA = {0}XMLDATA,
                    BOLPARCELTOT = {0}BOLPARCELTOT
                WHERE LOGDOCID = {0}LOGDOCID";

			sql = String.Format(sql, prefix);

			dbParams.Add(ctxWay.Provider.CreateParameter("LOGDOCID", ctxWay.DocumentId, ParameterDirection.Input, DbType.Int64));
			dbParams.Add(ctxWay.Provider.CreateParameter("WAYID", ctxWay.WayId, ParameterDirection.Input, DbType.Int64));
			dbParams.Add(ctxWay.Provider.CreateParameter("XMLDATA", ctxWay.XmlData, ParameterDirection.Input, DbType.String));
			dbParams.Add(ctxWay.Provider.CreateParameter("BOLPARCELTOT", ctxWay.NumBoletos, ParameterDirection.Input, DbType.Int32));

			DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, dbParams, false);
		}

		/// <summary>
		/// Pega os processos pendentes do job
		/// </summary>
		/// <param name="jobID">ID do Job</param>
		/// <returns>Lista de processos pendentes</returns>
		public virtual List<NewProcessVO> GetPendingProcess(int jobID)
		{
			List<NewProcessVO> processList = new List<NewProcessVO>();

			//Recupera a listagem dos Processos da tabela de históricos de processamentos, quero apenas os status pendentes de processamento
			//Tomar cuidado com esta consulta no caso de ter grande números de registros prontos para processamento, dar preferência um select pelo INDEX e sem a tabela do PROCESSDATA, se preciso for pega depois
			//No método CreateRecoveryObject essa consulta agora tem um join com a tabela PROCESSDATA, ou seja, ao invés de trazer somente os ids dos processos e posteriormente chamar outro método para selecionar as demais informações, tudo já é trazido pelo Join
			string SQL = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
                           TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY
                           FROM TBPROCESS TP
                           INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                           INNER JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
                           WHERE TP.PROCESSSTATUS IN ({0}PROCESSSTATUS1, {0}PROCESSSTATUS2, {0}PROCESSSTATUS3, {0}PROCESSSTATUS4) AND
                                 TP.KIND NOT IN {1} AND
                                 TP.JOBID = {0}JOBID
                           ORDER BY TP.PROCESSID ASC";

			// Placeholder {1} takes the text of GetNoRecoveryIDs as is, and the SQL has no
			// parentheses around it, so that text must carry its own. GetPendingEventsProcess
			// wraps its {1} in parentheses, so the two helpers differ in format.
			SQL = string.Format(SQL, this.dbProvider.DBParameterPrefix(), this.GetNoRecoveryIDs());

			DataBaseParameters htParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

			// GetHashCode on these enums gives the numeric value stored in PROCESSSTATUS. Four
			// statuses count as pending here, while the other queries accept only NotProcessed.
			htParameters.Add("PROCESSSTATUS1", NewProcessStatus.NotProcessed.GetHashCode());
			htParameters.Add("PROCESSSTATUS2", NewProcessStatus.WaitingADeSend.GetHashCode());
			htParameters.Add("PROCESSSTATUS3", NewProcessStatus.WaitingADeConsult.GetHashCode());
			htParameters.Add("PROCESSSTATUS4", NewProcessStatus.WaitingADeReturn.GetHashCode());
			htParameters.Add("JOBID", jobID);

			DataSet registryDataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, SQL, htParameters);

			//Percorre toda a listagem dos componentes de processamento com que precisam fazer agendar ações.
			foreach (DataRow dr in registryDataSet.Tables[0].Rows)
			{
				NewProcessVO process = new NewProcessVO();
				// Passing true lets ShortMemory suppress RETXML and DOCUMENTLEGACY for these rows.
				FillProcess(dr, process, true);
				processList.Add(process);
			}

			return this.DeCompressProcessList(processList);
		}

		/// <summary>
		/// Pega os processos pendentes do tipo evento do job
		/// </summary>
		/// <param name="jobID">ID do Job</param>
		/// <returns>Lista de processos pendentes</returns>
		public virtual List<NewProcessVO> GetPendingEventsProcess(int jobID)
		{
			List<NewProcessVO> processList = new List<NewProcessVO>();

			//Recupera a listagem dos Processos da tabela de históricos de processamentos, quero apenas os status pendentes de processamento
			//Tomar cuidado com esta consulta no caso de ter grande números de registros prontos para processamento, dar preferência um select pelo INDEX e sem a tabela do PROCESSDATA, se preciso for pega depois
			//No método CreateRecoveryObject essa consulta agora tem um join com a tabela PROCESSDATA, ou seja, ao invés de trazer somente os ids dos processos e posteriormente chamar outro método para selecionar as demais informações, tudo já é trazido pelo Join
			string SQL = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
                           TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY, TE.EVENTID, TE.TPEVENTO, TE.NSEQ
                           FROM TBPROCESS TP
                           INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                           INNER JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
                           LEFT JOIN TBEVENT TE ON TP.PROCESSDATAID = TE.PROCESSDATAID
                           WHERE TP.PROCESSSTATUS = {0}PROCESSSTATUS AND
                                 TP.KIND IN ({1}) AND
                                 TP.JOBID = {0}JOBID
                           ORDER BY TP.PROCESSID ASC";

			// GetEventsProcessTypes must return a bare comma-separated list, because the
			// parentheses are already in the SQL.
			SQL = string.Format(SQL, this.dbProvider.DBParameterPrefix(), this.GetEventsProcessTypes());

			DataBaseParameters htParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

			htParameters.Add("PROCESSSTATUS", NewProcessStatus.NotProcessed.GetHashCode());
			htParameters.Add("JOBID", jobID);

			DataSet registryDataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, SQL, htParameters);

			//Percorre toda a listagem dos componentes de processamento com que precisam fazer agendar ações.
			foreach (DataRow dr in registryDataSet.Tables[0].Rows)
			{
				NewProcessVO process = new NewProcessVO();
				// This is a recovery read too, so ShortMemory applies here as it does for the
				// general pending list.
				FillProcess(dr, process, true);
				processList.Add(process);
			}

			return this.DeCompressProcessList(processList);
		}

		/// <summary>
		/// Pega os processos pendentes do tipo de envio de formulario do job
		/// </summary>
		/// <param name="jobID">ID do Job</param>
		/// <returns>Lista de processos pendentes</returns>
		public virtual List<NewProcessVO> GetPendingFormsReceiveProcess(int jobID)
		{
			List<NewProcessVO> processList = new List<NewProcessVO>();

			//Recupera a listagem dos Processos da tabela de históricos de processamentos, quero apenas os status pendentes de processamento e do tipo Formulário de Envio
			//Tomar cuidado com esta consulta no caso de ter grande números de registros prontos para processamento, dar preferência um select pelo INDEX e sem a tabela do PROCESSDATA, se preciso for pega depois
			//No método CreateRecoveryObject essa consulta agora tem um join com a tabela PROCESSDATA, ou seja, ao invés de trazer somente os ids dos processos e posteriormente chamar outro método para selecionar as demais informações, tudo já é trazido pelo Join
			string SQL = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
                           TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY
                           FROM TBPROCESS TP
                           INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                           INNER JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
                           WHERE TP.PROCESSSTATUS = {0}PROCESSSTATUS AND
                                 TP.KIND = {0}KIND AND
                                 TP.JOBID = {0}JOBID
                           ORDER BY TP.PROCESSID ASC";

			SQL = string.Format(SQL, dbProvider.DBParameterPrefix());

			DataBaseParameters htParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

			htParameters.Add("PROCESSSTATUS", NewProcessStatus.NotProcessed.GetHashCode());
			// KIND is bound from the enum's numeric value, so only FormsReceive processes of this
			// job are returned.
			htParameters.Add("KIND", ProcessorEnum.FormsReceive.GetHashCode());
			htParameters.Add("JOBID", jobID);

			DataSet registryDataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, SQL, htParameters);

			//Percorre toda a listagem dos componentes de processamento com que precisam fazer agendar ações.
			foreach (DataRow dr in registryDataSet.Tables[0].Rows)
			{
				NewProcessVO process = new NewProcessVO();
				// Passing false means the return XML and legacy document are always loaded for
				// form receipts.
				FillProcess(dr, process, false);
				processList.Add(process);
			}

			return this.DeCompressProcessList(processList);
		}

		/// <summary>
		/// Pega os processos pendentes do tipo EPEC de impressão do objeto do job
		/// </summary>
		/// <param name="jobID">ID do Job</param>
		/// <returns>Lista de processos pendentes</returns>
		public virtual List<NewProcessVO> GetPendingEPECPrintProcess(int jobID)
		{
			List<NewProcessVO> processList = new List<NewProcessVO>();

			//Recupera a listagem dos Processos da tabela de históricos de processamentos, quero apenas os status pendentes de processamento
			//Tomar cuidado com esta consulta no caso de ter grande números de registros prontos para processamento, dar preferência um select pelo INDEX e sem a tabela do PROCESSDATA, se preciso for pega depois
			//No método CreateRecoveryObject essa consulta agora tem um join com a tabela PROCESSDATA, ou seja, ao invés de trazer somente os ids dos processos e posteriormente chamar outro método para selecionar as demais informações, tudo já é trazido pelo Join
			string SQL = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
                           TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY
                           FROM TBPROCESS TP
                           INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                           INNER JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
                           WHERE TP.PROCESSSTATUS = {0}PROCESSSTATUS AND
                                 TP.KIND = {0}KIND AND
                                 TP.JOBID = {0}JOBID
                           ORDER BY TP.PROCESSID ASC";

			SQL = string.Format(SQL, this.dbProvider.DBParameterPrefix());

			DataBaseParameters htParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

			htParameters.Add("PROCESSSTATUS", NewProcessStatus.NotProcessed.GetHashCode());
			htParameters.Add("KIND", ProcessorEnum.EPECPrint.GetHashCode());
			htParameters.Add("JOBID", jobID);

			DataSet registryDataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, SQL, htParameters);

			//Percorre toda a listagem dos componentes de processamento com que precisam fazer agendar ações.
			foreach (DataRow dr in registryDataSet.Tables[0].Rows)
			{
				NewProcessVO process = new NewProcessVO();
				FillProcess(dr, process, false);
				// EPEC print processes always leave with a non-null AutXml, either empty or the
				// stored XML.
				if (process.AutXml == null)
					process.AutXml = String.Empty;
				processList.Add(process);
			}

			return this.DeCompressProcessList(processList);
		}

		/// <summary>
		/// Pega os processos pendentes do tipo gerenciamento em massa do job
		/// </summary>
		/// <param name="jobID">ID do Job</param>
		/// <returns>Lista de processos pendentes</returns>
		public virtual List<NewProcessVO> GetPendingColdUpdateProcess(int jobID)
		{
			List<NewProcessVO> processList = new List<NewProcessVO>();

			//Recupera a listagem dos Processos da tabela de históricos de processamentos, quero apenas os status pendentes de processamento
			//Tomar cuidado com esta consulta no caso de ter grande números de registros prontos para processamento, dar preferência um select pelo INDEX e sem a tabela do PROCESSDATA, se preciso for pega depois
			//No método CreateRecoveryObject essa consulta agora tem um join com a tabela PROCESSDATA, ou seja, ao invés de trazer somente os ids dos processos e posteriormente chamar outro método para selecionar as demais informações, tudo já é trazido pelo Join
			string SQL = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
                           TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY
                           FROM TBPROCESS TP
                           INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                           INNER JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
                           WHERE TP.PROCESSSTATUS = {0} AND
                                 TP.KIND IN ({1},{2}) AND
                                 TP.JOBID = {3}JOBID
                           ORDER BY TP.PROCESSID ASC";

			// Status and kinds go into the text as numeric literals, and the prefix sits at {3},
			// so JOBID is the only bound parameter. For these two kinds, FillProcess does not load
			// RETXML even though it is selected.
			SQL = string.Format(SQL, NewProcessStatus.NotProcessed.GetHashCode(), ProcessorEnum.ColdUpdateVoided.GetHashCode(),
														ProcessorEnum.ColdUpdateReplaced.GetHashCode(), dbProvider.DBParameterPrefix());

			DataBaseParameters htParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

			htParameters.Add("JOBID", jobID);

			DataSet registryDataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, SQL, htParameters);

			//Percorre toda a listagem dos processos do gerenciamento à frio que estão pendentes.
			foreach (DataRow dr in registryDataSet.Tables[0].Rows)
			{
				NewProcessVO process = new NewProcessVO();
				FillProcess(dr, process, false);
				processList.Add(process);
			}

			return this.DeCompressProcessList(processList);
		}

		/// <summary>
		/// Pega os processos pendentes dos processadores relacionados para o gerenciamento em massa do job
		/// </summary>
		/// <param name="jobID">ID do Job</param>
		/// <returns>Lista de processos pendentes</returns>
		public virtual List<NewProcessVO> GetPendingColdUpdateRelatedProcess(int jobID)
		{
			List<NewProcessVO> processList = new List<NewProcessVO>();

			//Recupera a listagem dos Processos da tabela de históricos de processamentos, quero apenas os status pendentes de processamento
			string SQL = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
                           TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TL.ACCESSKEY
                           FROM TBPROCESS TP
                           INNER JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
                           WHERE TP.PROCESSSTATUS = {0}PROCESSSTATUS AND
                                 TP.KIND = {0}KIND AND
                                 TP.JOBID = {0}JOBID
                           ORDER BY TP.PROCESSID ASC";

			// The INNER JOIN with TBLOGDOCUMENT drops processes whose LOGDOCID has no log row. The
			// same holds for all the pending queries here.
			SQL = string.Format(SQL, dbProvider.DBParameterPrefix());

			DataBaseParameters htParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

			htParameters.Add("PROCESSSTATUS", NewProcessStatus.NotProcessed.GetHashCode());
			htParameters.Add("KIND", ProcessorEnum.ColdUpdateRelated.GetHashCode());
			htParameters.Add("JOBID", jobID);

			DataSet registryDataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, SQL, htParameters);

			//Percorre toda a listagem dos processadores relacionados ao processador do gerenciamento em massa que estão pendentes.
			foreach (DataRow dr in registryDataSet.Tables[0].Rows)
			{
				NewProcessVO process = new NewProcessVO();
				FillProcess(dr, process, false);
				processList.Add(process);
			}

			return this.DeCompressProcessList(processList);
		}
	}
}
