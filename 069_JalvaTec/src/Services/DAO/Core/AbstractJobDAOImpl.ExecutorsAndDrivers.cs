using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml;
using System.IO;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Util;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Printer;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.eForms.VO.EntryExecutor;
using JalvaTec.Services.Util;
using Oblato.Parser;
using JalvaTec.eForms.VO.EventsExecutor;

// Em um Diagrama de Classes, uma classe abstrata não é identificada por terminar com a palavra Abstract, sendo identificada pela palavra
// “abstract”, entretanto, irei manter a padronização dessa forma para melhor identificação do tipo da classe.
namespace JalvaTec.Services.DAO.Core
{

    public abstract partial class AbstractJobDAOImpl : AbstractDAOImpl, IJobDAO
    {
        /// <summary>
        /// Preenche um EntryExecutorVO com informação de um DataRow
        /// </summary>
        /// <param name="row">Linha a ser usada como fonte da informação</param>
        /// <param name="executor">EntryExecutorVO a ser preenchido</param>
        private void FillEntryExecutor(DataRow row,EntryExecutorVO executor) {
            executor.id = Convert.ToInt32(row["ID"]);
            executor.jobPriority = Convert.ToInt32(row["PRIORITY"]);
            executor.name = Convert.ToString(row["NAME"]);
            // ENTRYINSTANCEID is optional. When it is null, EntryInstanceId keeps its current
            // value.
            if (!row.IsNull("ENTRYINSTANCEID"))
                executor.EntryInstanceId = Convert.ToInt64(row["ENTRYINSTANCEID"]);

            if (!row.IsNull ("COLDINSTANCEID")) {
				// The cold instance is loaded through a new service instance, which adds one extra
				// lookup for every row that has the column set.
				executor.ColdInstance= 
					new JalvaTec.eForms.Services.Business.ColdInstance.ColdInstanceServiceImpl().FindColdInstanceById(
					    Convert.ToInt64(row["COLDINSTANCEID"]));
			}
            
            // When CONFIGXML is null, the config object keeps its current values. It is filled in
            // place and is never replaced.
            if (!row.IsNull("CONFIGXML"))
                DecodeEntryExecutorConfigXml(Convert.ToString(row["CONFIGXML"]), executor.ExecutorConfigXml);
            
            
        }

      

        /// <summary>
        /// Atualiza um EntryExecutor pelo seu ID
        /// </summary>
        /// <param name="objEntryExecutor">EntryExecutorVO a ser alterada</param>
        public void SetEntryExecutor(EntryExecutorVO objEntryExecutor) {
            String sql = String.Format("UPDATE TBENTRYEXECUTOR SET NAME= {0}NAME, PRIORITY = {0}PRIORITY, CONFIGXML = {0}CONFIGXML WHERE ID = {0}ID", dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add ("NAME", objEntryExecutor.name);
			parameters.Add ("PRIORITY", objEntryExecutor.jobPriority);
			parameters.Add ("CONFIGXML", EncodeEntryExecutorConfigXml(objEntryExecutor.ExecutorConfigXml));
			parameters.Add ("ID", objEntryExecutor.id);

            // Job links are rewritten before the executor row is updated, and both statements run
            // in the same dbTransaction.
            UpdateEntryExecutors(objEntryExecutor.TorrelioJobs, objEntryExecutor.id);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
		}

        /// <summary>
        /// Atualiza os TorrelioJobs de um entry executor passado por parâmetro, setando para nulo os não existentes e atribuindo a própria entry aos novos
        /// </summary>
        /// <param name="jobs">Lista de Jobs relacionados à entry</param>
        /// <param name="executorId">Id da Entry executor</param>
        private void UpdateEntryExecutors(List<TorrelioJobVO> jobs, int executorId) {
            // Recupera todos os jobs relacionados hoje a Entry
            List<TorrelioJobVO> oldJobList = GetTorrelioEntryJobByEntryExecutorId(executorId);

            // Busca por novos jobs, para atribuí-los corretamente
            foreach (TorrelioJobVO job in jobs) {
                // The new and old job lists are compared by id. Jobs in both lists are not
                // touched. For example, old {1, 2} and new {2, 3} sets job 3 to this executor,
                // sets job 1 to NULL and leaves job 2 as it is.
                bool existInOldList = false;
                foreach (TorrelioJobVO oldJob in oldJobList) {
                    if (job.id == oldJob.id) {
                        existInOldList = true;
                        break;
                    }
                }

                if (!existInOldList) {
                    // This runs only for jobs that are not already linked to this executor. A job
                    // linked to another executor is taken over by this one.
                    string sql = "UPDATE TBNDDJOB SET ENTRYEXECUTORID = " + executorId + " WHERE ID = " + job.id;
                    DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
                }
            }

            // Busca por jobs que estão em oldList, mas não estão mais na nova
            foreach (TorrelioJobVO oldJob in oldJobList) {
                bool existInNewList = false;
                foreach (TorrelioJobVO job in jobs) {
                    if (oldJob.id == job.id) {
                        existInNewList = true;
                        break;
                    }
                }

                if (!existInNewList) {
                    // A job dropped from the list is detached rather than deleted, so its TBNDDJOB
                    // row remains.
                    string sql = "UPDATE TBNDDJOB SET ENTRYEXECUTORID = NULL WHERE ID = " + oldJob.id;
                    DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
                }

            }
        }

        /// <summary>
        /// Remove um EntryExecutor
        /// </summary>
        /// <param name="id">ID do EntryExecutor</param>
		public virtual void RemoveEntryExecutor(int id) {
			string sql = "DELETE FROM TBENTRYEXECUTOR WHERE ID = " + id;
			DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
		}

        

        
        private string EncodeEntryExecutorConfigXml(EntryExecutorVO.XmlEntryExecutorConfigVO config)
        {
            StringWriter swXmlWriter = new StringWriter();

            XmlTextWriter tr = new XmlTextWriter(swXmlWriter);
            tr.Formatting = Formatting.Indented;

            tr.WriteStartElement("entryExecutorConfig");
            
            tr.WriteStartElement("fields");
            // A negative interval is stored as "1", while 0 is kept. For example, -5 is written as
            // 1 and 0 is written as 0.
            tr.WriteElementString("dFeConsultInterval", config.DFeConsultInterval >= 0 ? config.DFeConsultInterval.ToString() : "1");
            tr.WriteEndElement();

            tr.WriteEndElement();
            
            tr.Close();

            return swXmlWriter.ToString();
        }

        private void DecodeEntryExecutorConfigXml(string xml, EntryExecutorVO.XmlEntryExecutorConfigVO config) {
            XmlManipulation xmlManipulation = new XmlManipulation();

            string defaultEntryFolder = xmlManipulation.TagSeek(xml, "dFeConsultInterval");
            // A missing or blank tag reads back as 1, which matches the default the encoder
            // writes. A value that is not numeric makes Convert.ToInt32 throw a FormatException.
            config.DFeConsultInterval = String.IsNullOrWhiteSpace(defaultEntryFolder) ? 1 : Convert.ToInt32(defaultEntryFolder);
        }


        /// <summary>
        /// Adiciona um TORRELIOLinkComponent a uma TORRELIOJob
        /// </summary>
        /// <param name="link">Componente a ser adicionado</param>
        /// <param name="isRoot">Se o componente é a raiz da árvore de links, ex: Impressora ou Diretório de Saída</param>
        /// <param name="parentId">Se isRoot == false, Id do componente ao qual o component pertence</param>
        /// <returns>Id do componente</returns>
        public virtual int ADDNDDLinkComponent(TORRELIOLinkComponentVO link, bool isRoot, int parentId) {
            // KIND 0 marks a group and KIND 1 marks a single output.
            // RemoveTORRELIOLinkComponentHierarchy relies on the same values.
            int linkType = 1;
            if (link is JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO) {
                linkType = 0;
            }

            StringBuilder sql = new StringBuilder();
            sql.Append("INSERT INTO TBNDDLINKCOMPONENT (KIND, GROUPID, OUTPUTID) VALUES( ");
            sql.Append(linkType).Append(uUtil.FieldSep);
            if (isRoot) {
                // A root component has no GROUPID, and that is how the top of a tree is
                // recognised.
                sql.Append("null").Append(uUtil.FieldSep);
            } else {
                sql.Append(parentId).Append(uUtil.FieldSep);
            }
            sql.Append(link.OutputConnection.id);
            sql.Append(")");

            string sqlInsert = sql.ToString ();

			DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlInsert);
			// The id is read right after the insert, on the same connection and transaction,
			// because every child row needs it as its GROUPID.
			int thisComponentId =(int)dbProvider.GetIdentity("TBNDDLINKCOMPONENT", dbConnection, dbTransaction);

            // se for grupo, adiciona entradas para todos os subcomponentes
            if (linkType == 0) {
                JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO group = link as JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO;
                foreach (TORRELIOLinkComponentVO subLink in group.TORRELIOLinkComponent) {
                    // Children are inserted depth-first after their parent, and each one points
                    // back to thisComponentId. Every node, groups included, must have an
                    // OutputConnection, because its id is written to OUTPUTID.
                    ADDNDDLinkComponent(subLink, false, thisComponentId);
                }
            }
			return thisComponentId;
		}

		private void RemoveTORRELIOLinkComponentHierarchy(int linkId)
        {
            string sql = "SELECT KIND FROM TBNDDLINKCOMPONENT WHERE ID = " + linkId;
			DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
			// An id that does not exist is ignored and nothing is deleted.
			if (ds.Tables[0].Rows.Count > 0)
            {
				// Only groups (KIND 0) are searched for children. A single output is deleted
				// directly.
				if (Convert.ToInt32(ds.Tables[0].Rows[0] ["KIND"]) == 0)
                {
					sql = "SELECT ID, KIND FROM TBNDDLINKCOMPONENT WHERE GROUPID = " + linkId;
					ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
					foreach (DataRow dr in ds.Tables[0].Rows)
                    {
						// Children are removed before their group, depth-first, so a child row
						// never points to a group that has already been deleted.
						RemoveTORRELIOLinkComponentHierarchy(Convert.ToInt32(dr["ID"]));
					}
				}
            
				sql = "DELETE FROM TBNDDLINKCOMPONENT WHERE ID = " + linkId;
				DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
			}
		}

		/// <summary>
        /// Atualiza a OutputConnection de uma TORRELIOJob
        /// </summary>
        /// <param name="jobId">ID da Job para atualizar a OutputConnection</param>
        /// <param name="outputConnectionId">Novo ID da OutputConnection</param>
		public void UpdateOutputConnection (Int32 jobId, Int32 outputConnectionId)
		{
			String sqlTORRELIOLinkComponentId = "SELECT JOB.NDDLINKCOMPONENTID FROM TBNDDJOB JOB WHERE ID = {0}ID";
			sqlTORRELIOLinkComponentId = String.Format (sqlTORRELIOLinkComponentId, dbProvider.DBParameterPrefix ());

			DataBaseParameters dbParameters = new DataBaseParameters ();
			dbParameters.Add (dbProvider.CreateParameter ("ID", jobId, ParameterDirection.Input, DbType.String));
			DataSet ds = DataBaseHelper.ExecuteDataSet (dbConnection, dbTransaction, CommandType.Text, sqlTORRELIOLinkComponentId, dbParameters);

			// If the job has no row, or its NDDLINKCOMPONENTID cannot be converted, this default
			// is kept and is used in the update below.
			Int32 torrelioLinkComponentId = InitField.iNumberOpt;
			if (ds.Tables [0].Rows.Count > 0) {
				try {
					torrelioLinkComponentId = Convert.ToInt32 (ds.Tables [0].Rows [0] ["NDDLINKCOMPONENTID"]);
				} catch {
					;
				}
			}

			// Only the component the job points to directly gets the new OUTPUTID. The
			// sub-components of a group keep their own outputs.
			String sql = "UPDATE TBNDDLINKCOMPONENT SET OUTPUTID = {0}OUTPUTID WHERE ID = {0}NDDLINKCOMPONENTID";
			sql = String.Format (sql, dbProvider.DBParameterPrefix ());

			DataBaseParameters parameters = new DataBaseParameters ();
			parameters.Add (dbProvider.CreateParameter ("OUTPUTID", outputConnectionId, ParameterDirection.Input, DbType.Int64));
			parameters.Add (dbProvider.CreateParameter ("NDDLINKCOMPONENTID", torrelioLinkComponentId, ParameterDirection.Input, DbType.Int64));

			DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
		}

        /// <summary>
        /// Insere um driver na base de dados
        /// </summary>
        /// <param name="driver">Dados do driver</param>
        public void InsertDriver(DriverVO driver)
        {
            String sql = "INSERT INTO TBDRIVER (NAME, XMLDATA) VALUES({0}NAME, {0}XMLDATA)";
            sql = String.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(dbProvider.CreateParameter("NAME", driver.Name,
                 ParameterDirection.Input, DbType.String));
            parameters.Add(dbProvider.CreateParameter("XMLDATA", driver.XmlData,
                 ParameterDirection.Input, DbType.String));

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
            // The identity is read on the same connection and transaction as the insert, so it
            // belongs to this row.
            driver.Id = dbProvider.GetIdentity("TBDRIVER", dbConnection, dbTransaction);
        }

        /// <summary>
        /// Atualiza um driver na base de dados
        /// </summary>
        /// <param name="driver">Driver atualizado</param>
        public void UpdateDriver(DriverVO driver)
        {
            String sql = "UPDATE TBDRIVER SET NAME = {0}NAME, XMLDATA = {0}XMLDATA WHERE ID = {0}ID";
            sql = String.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(dbProvider.CreateParameter("NAME", driver.Name,
                 ParameterDirection.Input, DbType.String));
            parameters.Add(dbProvider.CreateParameter("XMLDATA", driver.XmlData,
                 ParameterDirection.Input, DbType.String));
            parameters.Add(dbProvider.CreateParameter("ID", driver.Id,
                 ParameterDirection.Input, DbType.Int64));

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Exclui um driver da base de dados
        /// </summary>
        /// <param name="id">Id do driver</param>
        public void DeleteDriver(Int64 id)
        {
            // The driver is deleted only when no printer refers to it. Otherwise a
            // BusinessException is thrown and nothing is deleted.
            String sql = "SELECT COUNT(*) FROM TBPRINTER WHERE DRIVERID = " + id;
            Int32 count = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql));
            if (count > 0)
                throw new BusinessException("Não é possível excluir o driver selecionado pois está vinculado a uma impressora.");

            sql = "DELETE FROM TBDRIVER WHERE ID = " + id;
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        /// <summary>
        /// checar se o driver está vinculado a alguma impressora
        /// </summary>
        /// <param name="id">Id do driver</param>
        public void CheckPrinterForDeleteDriver(Int64 id)
        {
            // This is the same check as in DeleteDriver, without the delete, so a caller can
            // validate before doing any other work.
            String sql = "SELECT COUNT(*) FROM TBPRINTER WHERE DRIVERID = " + id;
            Int32 count = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql));
            if (count > 0)
                throw new BusinessException("Não é possível excluir o driver selecionado pois está vinculado a uma impressora.");
        }

        /// <summary>
        /// Busca um driver pelo id
        /// </summary>
        /// <param name="id">Id do driver</param>
        /// <returns>Driver recuperado</returns>
        public DriverVO FindDriverById(Int64 id)
        {
            String sql = "SELECT ID, NAME, XMLDATA FROM TBDRIVER WHERE ID = " + id;
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
            // Returns null when no driver has this id.
            if (ds.Tables[0].Rows.Count == 0)
                return null;
            else
            {
                DriverVO driver = new DriverVO();
                DataRow dr = ds.Tables[0].Rows[0];
                FillDriverVO(dr, driver);

                return driver;
            }
        }

        private void FillDriverVO(DataRow dr, DriverVO dvo)
        {
            // The ID column is read through GetLong because DriverVO.Id is an Int64.
            dvo.Id = GetLong(dr["ID"]);
            dvo.Name = Convert.ToString(dr["NAME"]);
            dvo.XmlData = Convert.ToString(dr["XMLDATA"]);
        }

        /// <summary>
        /// Busca todos os drivers
        /// </summary>
        /// <returns>Drivers recuperados</returns>
        public List<DriverVO> FindAllDrivers()
        {
            // Drivers are returned in id order. The list is empty when the table has no rows.
            String sql = "SELECT ID, NAME, XMLDATA FROM TBDRIVER ORDER BY ID";

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
            List<DriverVO> drivers = new List<DriverVO>();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                DriverVO driver = new DriverVO();
                FillDriverVO(dr, driver);
                drivers.Add(driver);
            }

            return drivers;
        }

        /// <summary>
        /// Busca eventsExecutors na base de dados.
        /// </summary>
        /// <param name="id">ID do eventsExecutor. Se for passado o valor InitField.iNumberOpt, não é considerado nenhum filtro por ID.</param>
        /// <param name="versionDll">Versao da Dll. Se for passado o valor InitField.iTextOpt, não é considerado nenhum filtro por versionDll.</param>
        /// <returns>DataSet com os dados resultantes da busca de eventsExecutor.</returns>
        public DataSet GetEventsExecutor(Int32 id, String versionDll)
        {
            // EVENT = 1 separates events executors from the other rows in TBTHREADJOB. Every
            // fragment ends with a space so the next "AND" stays separate.
            String extraSqlConditions = @"SELECT ID, NAME, PRIORITY, INSTANCEID, VERSIONDLL FROM TBTHREADJOB WHERE EVENT = 1 ";
            DataBaseParameters parameters = new DataBaseParameters();

            // InitField.iTextOpt turns the version filter off. Any other value must match exactly.
            if (!versionDll.Equals(InitField.iTextOpt))
            {
                extraSqlConditions += String.Format("AND VERSIONDLL = {0}VERSIONDLL ", dbProvider.DBParameterPrefix());
                parameters.Add("VERSIONDLL", versionDll);
            }

            // InitField.iNumberOpt turns the id filter off. For example, id 5 with no version
            // filter gives "... WHERE EVENT = 1 AND ID = 5".
            if (id != InitField.iNumberOpt)
                extraSqlConditions += @"AND ID = " + id;

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, extraSqlConditions, parameters);
        }

        public List<EventsExecutorVO> FindAllEventsExecutorsList(string versionDll) {
            DataSet ds = GetEventsExecutor(InitField.iNumberOpt, versionDll);

            List<EventsExecutorVO> executors = new List<EventsExecutorVO>();
            foreach (DataRow dr in ds.Tables[0].Rows) {
                EventsExecutorVO e = new EventsExecutorVO();
                FillEventsExecutor(dr, e);
                executors.Add(e);
            }

            return executors;
        }

        private void FillEventsExecutor(DataRow row, EventsExecutorVO executor)
        {
            // The column names are in lower case here. DataRow lookup is case-insensitive, so both
            // the explicit column list and SELECT * results can be read.
            executor.id = Convert.ToInt32(row["id"]);
            executor.jobPriority = Convert.ToInt32(row["priority"]);
            executor.name = Convert.ToString(row["name"]);
            executor.VersionDll = Convert.ToString(row["versionDll"]);
            // INSTANCEID is optional. When it is null, ConnectorInstanceId keeps its current
            // value.
            if (!row.IsNull("INSTANCEID"))
                executor.ConnectorInstanceId = Convert.ToInt64(row["INSTANCEID"]);
        }

        public List<EventsExecutorVO> FindEventsExecutorsByInstanceId(Int64 instanceId)
        {
            String sql = "SELECT * FROM TBTHREADJOB WHERE EVENT = 1 AND INSTANCEID = " + instanceId;

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            List<EventsExecutorVO> executors = new List<EventsExecutorVO>();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                EventsExecutorVO e = new EventsExecutorVO();
                FillEventsExecutor(dr, e);
                executors.Add(e);
            }

            return executors;
        }

		public List<EventsExecutorVO> FindEventsExecutorsByColdInstanceId(Int64 instanceId)
		{
			String sql = "SELECT * FROM TBTHREADJOB WHERE EVENT = 1 AND COLDINSTANCEID = " + instanceId;

			DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

			List<EventsExecutorVO> executors = new List<EventsExecutorVO>();
			foreach (DataRow dr in ds.Tables[0].Rows)
			{
				EventsExecutorVO e = new EventsExecutorVO();
				FillEventsExecutor(dr, e);
				executors.Add(e);
			}

			return executors;
		}

		/// <summary>
		/// Recupera um EventsExecutorVO pelo seu ID
		/// </summary>
		public EventsExecutorVO FindEventsExecutorById(int id)
		{
            DataSet ds = GetEventsExecutor(id, InitField.iTextOpt);

			if (ds.Tables[0].Rows.Count > 0) {
				EventsExecutorVO e = new EventsExecutorVO();
				FillEventsExecutor(ds.Tables[0].Rows[0], e);
				return e;
			} else
				return null;
		}

		/// <summary>
		/// Insere um EventsExecutoro no banco de dados
		/// </summary>
		public virtual void InsertEventsExecutor(EventsExecutorVO executor)
		{
            // EVENT is fixed to 1 so that the Find methods in this class return the new row.
            String sql = "INSERT INTO TBTHREADJOB (NAME, PRIORITY, COLDINSTANCEID, EVENT, VERSIONDLL) VALUES ({0}NAME, {0}PRIORITY, {0}COLDINSTANCEID, 1, {0}VERSIONDLL)";
            sql = String.Format (sql, dbProvider.DBParameterPrefix ());

            DataBaseParameters parameters = new DataBaseParameters (DatabaseContext.Instance.Provider);
            parameters.Add ("NAME", executor.name);
            parameters.Add ("PRIORITY", executor.jobPriority);
            // A missing cold instance is stored as NULL and not as an id.
            if (executor.ColdInstance != null)
                parameters.Add ("COLDINSTANCEID", executor.ColdInstance.Id);
            else
                parameters.Add ("COLDINSTANCEID", DBNull.Value);
            parameters.Add("VERSIONDLL", executor.VersionDll);

			DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);

            // The new id is set on the VO before the jobs are linked, because each job update
            // writes it.
            executor.id = (int)dbProvider.GetIdentity("TBTHREADJOB", dbConnection, dbTransaction);

            // Each listed job is pointed at this executor, replacing whatever EVENTEXECUTORID it
            // had. Jobs that are not listed are left unchanged.
            foreach (TorrelioJobVO job in executor.TorrelioJobs)
            {
                sql = "UPDATE TBNDDJOB SET EVENTEXECUTORID = " + executor.id + " WHERE ID = " + job.id;
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
            }
		}


		/// <summary>
		/// Atualiza um EventsExecutor
		/// </summary>
		public void UpdateEventsExecutor(EventsExecutorVO executor)
		{
			String sql = @"UPDATE TBTHREADJOB SET NAME = {0}NAME, PRIORITY = {0}PRIORITY WHERE ID = {0}ID";
			sql = String.Format (sql, dbProvider.DBParameterPrefix ());

			DataBaseParameters parameters = new DataBaseParameters (DatabaseContext.Instance.Provider);
			parameters.Add ("NAME", executor.name);
			parameters.Add ("PRIORITY", executor.jobPriority);
			parameters.Add ("ID", executor.id);

            // Job links are updated before the executor row, inside the same transaction.
            UpdateExecutorJobs(executor.TorrelioJobs, executor.id, true);

			DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
		}

		/// <summary>
		/// Remove um EventsExecutorValue
		/// </summary>
		/// <param name="executorId">Id do EventsExecutorValue to be deleted</param>
		public void RemoveEventsExecutor(Int32 executorId)
		{
            // Jobs are detached first so that no TBNDDJOB row is left holding the id of the
            // deleted executor.
            String sql = "UPDATE TBNDDJOB SET EVENTEXECUTORID = NULL WHERE EVENTEXECUTORID = " + executorId;
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);

            sql = "DELETE FROM TBTHREADJOB WHERE ID = " + executorId;
			DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);

		}

        private DataSet CleanConfigXmlFromDataSet(DataSet ds)
        {
            DataRowCollection drCollection = ds.Tables[0].Rows;
            // All rows share one table, so checking the first row is enough. An empty DataSet is
            // returned unchanged.
            if (drCollection.Count > 0 && drCollection[0].Table.Columns.Contains("CONFIGXML"))
            {
                // Clear xml from unsupported xml decode chars
                foreach (DataRow dr in drCollection)
                {
                    // A row that cannot be cleaned keeps its original CONFIGXML. The DataSet is
                    // changed in place, and the same instance is returned.
                    try
                    {
                        string xml = Convert.ToString(dr["CONFIGXML"]);
                        xml = HelperXml.CleanXml(xml);
                        dr["CONFIGXML"] = xml;
                    }
                    catch { }
                }
            }

            return ds;
        }

        private JalvaTec.eForms.VO.Job.BlockPrintJobVO FillPrintBlockJob(
            JalvaTec.Services.Business.TORRELIOLinkComponent.INDDLinkComponentService linkComponentService, DataRow dr)
        {
            JalvaTec.eForms.VO.Job.BlockPrintJobVO blockPrintJob = new JalvaTec.eForms.VO.Job.BlockPrintJobVO();
            blockPrintJob.JobId = Convert.ToInt32(dr["ID"]);
            blockPrintJob.JobName = Convert.ToString(dr["JOBNAME"]);
            blockPrintJob.JobType = (TorrelioJobType)Convert.ToUInt16(dr["KIND"]);
            // PRINTSTATUS, BLOCKPRINTFSDAALERT and BLOCKPRINTFSDA are optional. When they are
            // null, the VO keeps its defaults.
            if (dr["PRINTSTATUS"] != DBNull.Value)
                blockPrintJob.PrintStatus = (BlockPrintStatusEnum)Convert.ToInt32(dr["PRINTSTATUS"]);

            if (dr["BLOCKPRINTFSDAALERT"] != DBNull.Value)
                blockPrintJob.BlockPrintFSDAAlert = (BlockPrintAlertStatusEnum)(int)Convert.ToUInt16(dr["BLOCKPRINTFSDAALERT"]);

            if (dr["BLOCKPRINTFSDA"] != DBNull.Value)
                blockPrintJob.BlockPrintFSDA = Convert.ToBoolean(dr["BLOCKPRINTFSDA"]);
            // THREADID and NDDLINKCOMPONENTID have no null check, so a null value makes the
            // conversion throw.
            blockPrintJob.ExecutorId = Convert.ToInt64(dr["THREADID"]);

            int linkComponentId = Convert.ToInt32(dr["NDDLINKCOMPONENTID"]);
            // The output connection comes from the job's link component, which means one extra
            // lookup for each job row.
            blockPrintJob.OutputConnection = linkComponentService.GetTORRELIOLinkComponent(linkComponentId).OutputConnection;

            return blockPrintJob;
        }

        /// <summary>
        /// Metodo que atualiza a jobs que usam determinado certificado atraves do certificado antigo ou cnpj
        /// </summary>
        /// <param name="oldCertId">ID do certificado antigo ou cnpj</param>
        /// <param name="newCertId">Novo ID do certificado</param>
        public void UpdateJobCertificateId(string oldCertId, string newCertId)
        {
            // CERTNAME may hold either a CNPJ or a certificate identifier, so oldCertId may be
            // either one. Every job with an exact match is moved to newCertId.
            String sql = "UPDATE TBNDDJOB SET CERTNAME = {0}NEWCERTID WHERE CERTNAME = {0}OLDCERTID";
            sql = String.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add("NEWCERTID", newCertId);
            parameters.Add("OLDCERTID", oldCertId);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Recupera uma lista de ids de TORRELIOJob que estão usando certificados digitais com o determinado cnpj
        /// e/ou o determinado identificador (preferencialmente o número de série, mas também é permitido o uso do thumbprint)
        /// </summary>
        /// <param name="cnpj">CNPJ do certificado</param>
        /// <param name="certName">Identificador(numero de série e/ou thumbprint</param>
        /// <returns>Uma lista de ids de TORRELIOJob</returns>
        public List<long> GetJobIdsByCertIdentifier(string cnpj, string certName)
        {
            List<long> ret = new List<long>();

            // A job matches when CERTNAME equals either value. Each job is returned at most once,
            // even when cnpj and certName are the same.
            String sql = string.Format("SELECT JOB.ID FROM TBNDDJOB JOB WHERE JOB.CERTNAME IN ({0}CNPJ, {0}CERTNAME)", dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add("CNPJ", cnpj);
            parameters.Add("CERTNAME", certName);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                ret.Add(Convert.ToInt64(dr["ID"]));
            }

            return ret;
        }

        /// <summary>
        /// Recupera uma lista de ids da informação do DFeConfig que estão usando certificados digitais com o determinado cnpj
        /// e/ou o determinado identificador (preferencialmente o número de série, mas também é permitido o uso do thumbprint)
        /// </summary>
        /// <param name="cnpj">CNPJ do certificado</param>
        /// <param name="certName">Identificador(numero de série e/ou thumbprint</param>
        /// <returns>Uma lista de ids de DFeConfig</returns>
        public List<long> GetDFeConfingIdsByCertIdentifier(string cnpj, string certName)
        {
            List<long> ret = new List<long>();

            // This uses the same matching as GetJobIdsByCertIdentifier, but on the CERTIFICATE
            // column of TBDFECONFIG.
            String sql = string.Format("SELECT ID FROM TBDFECONFIG WHERE CERTIFICATE IN ({0}CNPJ, {0}CERTNAME)", dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add("CNPJ", cnpj);
            parameters.Add("CERTNAME", certName);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                ret.Add(Convert.ToInt64(dr["ID"]));
            }

            return ret;
        }

        /// <summary>
        /// Metodo que recupera jobs que foram excluidos e nao sincronizados
        /// </summary>
        /// <returns>Lista de Id das jobs excluidas nao sincronizadas</returns>
        public List<long> GetAllInativeJobs()
        {
            List<long> ret = new List<long> ();

            // A job counts as removed only when both JOBNAME and JOBKEY are "REMOVIDO".
            String sql = string.Format("SELECT JOB.ID FROM TBNDDJOB JOB WHERE JOB.JOBNAME = {0}JOBNAME AND JOB.JOBKEY = {0}JOBKEY", dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add("JOBNAME", "REMOVIDO");
            parameters.Add("JOBKEY", "REMOVIDO");

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                ret.Add(Convert.ToInt64(dr["ID"]));
            }

            return ret;
        }
	}
}
