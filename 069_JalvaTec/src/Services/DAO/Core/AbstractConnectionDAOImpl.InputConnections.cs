/*
 * Reads, updates and deletes input connections of file, spool and database kinds, and reads way
 * connections, running every statement through DataBaseHelper on the instance's shared
 * dbConnection and dbTransaction. Updates write the base connection record first and then the
 * type-specific table. Deletes first check whether any job still refers to the connection, either
 * through its INPUTCONNECTIONID column or through an EventInputConnectionId element inside its
 * ENTRYXML. The "not used" listings build an exclusion list with GetUsedInputConnections and
 * append it as NOT IN clauses. Way connections are stored as an XML document in the XMLDATA
 * column, and EncodeWayFields produces that XML.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Xml;
using System.Xml.Linq;
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.InputConnection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.eForms.VO.Util;
using System.Linq;
using JalvaTec.Services.Business.OutputConnection;
using System.Data;
using System.Collections.Generic;


namespace JalvaTec.Services.DAO.Core 
{
	public abstract partial class AbstractConnectionDAOImpl : AbstractDAOImpl, IConnectionDAO, IDatabaseDAO 
	{

  		#region InputConnection

		#region Atualizar

		/// <summary>
		/// Saves the shared connection data through UpdateConnection, then chooses the detail table
		/// from the runtime type: file and spool inputs share TBINPUTCONNECTION, and database
		/// inputs use TBDATABASEINPUTCONNECTION.
		/// </summary>
		public void UpdateInputConnection(InputConnectionVO input)
  		{	
			UpdateConnection(input);

	    	string cmdSQL = string.Empty;
			DataBaseParameters par = new DataBaseParameters(DatabaseContext.Instance.Provider);
    		if (input is FileInputConnectionVO || input is SpoolInputConnectionVO)
    		{
    			// The {0} placeholders are replaced with the provider's parameter prefix, so the
    			// same text works on each provider. Parameter names are added without the prefix.
    			cmdSQL = "UPDATE TBINPUTCONNECTION SET INPUTFILEPATH = {0}INPUTFILEPATH, KIND = {0}KIND, NUMBEROFLINES = {0}NUMBEROFLINES WHERE ID = {0}ID";
    			cmdSQL = string.Format(cmdSQL, dbProvider.DBParameterPrefix());
    			par.Add("INPUTFILEPATH", input.inputFilePath);
    			par.Add("KIND", input.kind);
    			par.Add("NUMBEROFLINES", input.numberOfLines);
    			par.Add("ID", input.id);
    		} 
    		else if (input is DataBaseInputConnectionVO)
    		{
    			cmdSQL = "UPDATE TBDATABASEINPUTCONNECTION SET CONNECTIONSTRING = {0}CONNECTIONSTRING, TABLENAME = {0}TABLENAME, PROVIDERKIND = {0}PROVIDERKIND WHERE ID = {0}ID";
    			cmdSQL = string.Format(cmdSQL, dbProvider.DBParameterPrefix());
    			par.Add("CONNECTIONSTRING", ((DataBaseInputConnectionVO)input).ConnectionString);
    			par.Add("TABLENAME", ((DataBaseInputConnectionVO)input).TableName);
    			// The provider enum is stored as its integer value; FindInputConnectionById casts
    			// it back from DBPROVIDERKIND.
    			par.Add("PROVIDERKIND", (int) ((DataBaseInputConnectionVO)input).DataBaseProvider);
    			par.Add("ID", input.id);
    		}
    		
			DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmdSQL, par, false);
  		}

		#endregion
		#region Excluir
		
		/// <summary>
		/// RemoveConnections runs for the whole array before any per-id check. The ids are then
		/// handled in array order, and the first id still referenced by a job raises
		/// BusinessException, so ids earlier in the array have already had their DELETE executed by
		/// then.
		/// </summary>
		public void RemoveInputConnections(int[] ids)
  		{	
			RemoveConnections(ids);

			string command = string.Empty;
			object resultado = new object();

			foreach (int id in ids)
			{
				// First reference check: counts the jobs whose INPUTCONNECTIONID column points at
				// this id. The scalar is compared as text against "0".
				command = @"SELECT COUNT(INPUTCONNECTIONID) FROM TBNDDJOB WHERE INPUTCONNECTIONID = " + id.ToString();

				resultado = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, command);

				if (resultado.ToString() == "0")
				{
					int count = 0;

					// Second reference check: scans every job's ENTRYXML for the exact text of an
					// event element. For id 7 it looks for
					// "<EventInputConnectionId>7</EventInputConnectionId>"; count only matters as
					// zero or non-zero.
					command = @"SELECT ENTRYXML FROM TBNDDJOB WHERE ENTRYXML IS NOT NULL";
			
					DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, command);
			
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						string entryXML = Convert.ToString(row["ENTRYXML"]);

						count = (entryXML.Contains("<EventInputConnectionId>" + id.ToString() + "</EventInputConnectionId>")) ? count + 1 : count;
					}
					
					if (count == 0)
					{
						// Picks the table to delete from. If a TBINPUTCONNECTION row exists, the
						// id is a file or spool input; otherwise the DELETE targets
						// TBDATABASEINPUTCONNECTION.
						command = @"SELECT COUNT(*) FROM TBINPUTCONNECTION WHERE ID = " + id.ToString();
					    resultado = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, command);
					
						if (resultado.ToString() != "0")
						{
							command = @"DELETE FROM TBINPUTCONNECTION WHERE ID = " + id.ToString();
						}
						else
						{
							command = @"DELETE FROM TBDATABASEINPUTCONNECTION WHERE ID = " + id.ToString();
						}

						DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, command);
					}	
					else
					{
						// Raised when an entry job's XML still names this id as its event input
						// connection.
						throw new BusinessException("A conexão de entrada não pode ser excluída pois está vinculada a um TORRELIOJob.");
					}
				}
				else
				{
					// Raised when a job's INPUTCONNECTIONID still points at this id.
					throw new BusinessException("A conexão de entrada não pode ser excluída pois está vinculada a um TORRELIOJob.");
				}
			}
  		}
		
		#endregion
		#region Consultar

		/// <summary>
		/// Busca uma InputConnection com os dados preenchidos baseado na pk.
		/// </summary>
		/// <param name="id">int</param>
		/// <returns>InputConnectionVO</returns>
  		public InputConnectionVO FindInputConnectionById(int id)
  		{	
			// GetInputConnection returns the joined row for this id. With no row the method
			// returns null instead of throwing.
			var ds = GetInputConnection(id);
			if (ds.Tables[0].Rows.Count == 0) return null;

			var row = ds.Tables[0].Rows[0];

			var kind = Convert.ToInt32(row["kind"]);

			InputConnectionVO input;
			// The kind column selects the subclass. Any value other than FileInput or
			// DataBaseInput is built as a spool input.
			if (kind == (int) InputConnectionType.FileInput)
			{
				input = new FileInputConnectionVO();
				input.inputFilePath = Convert.ToString(row["inputfilepath"]);
			}
			else if (kind == (int) InputConnectionType.DataBaseInput)
			{
				var di = new DataBaseInputConnectionVO();
				// Database inputs read the DB-prefixed columns of the row, not inputfilepath.
				di.ConnectionString = Convert.ToString(row["DBCONNECTIONSTRING"]);
				di.TableName = Convert.ToString(row["DBTABLENAME"]);
				di.DataBaseProvider = (DBProviders) Convert.ToInt32(row["DBPROVIDERKIND"]);
				input = di;
			}
			else 
			{
				var spool = new SpoolInputConnectionVO();
				input = spool;
				spool.numberOfLines = Convert.ToInt32(row["numberoflines"]);
				input.inputFilePath = Convert.ToString(row["inputfilepath"]);
			}

			// Id and name are filled for every subclass after the kind-specific fields.
			input.id = Convert.ToInt32(row["id"]);			
			input.name = Convert.ToString(row["name"]);

			return input;
  		}

  		/// <summary>
  		/// Joins the input detail table with TBCONNECTION so each row carries the connection name.
  		/// The enum's GetHashCode is concatenated as the numeric kind filter.
  		/// </summary>
  		public DataSet FindAllFileInputConnection()
  		{		
			string cmdSQL = @"
                select
                    CONN.id ID,
                    CONN.NAME NAME,
                    INP.INPUTFILEPATH INPUTFILEPATH,
                    INP.KIND KIND,
                    INP.NUMBEROFLINES  NUMBEROFLINES
                from tbinputconnection INP, tbconnection CONN
                where INP.id = CONN.id AND INP.KIND = " + InputConnectionType.FileInput.GetHashCode().ToString();

			return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdSQL);	
		}

		/// <summary>
		/// Lists file inputs that no job uses, keeping currentConnectionId itself available. The
		/// flags are passed to GetUsedInputConnections to decide which job references count. An
		/// empty exclusion list leaves the query unfiltered.
		/// </summary>
		public DataSet FindAllNotUsedsFileInputConnection(bool excludeNFeJob, int currentConnectionId, bool isEvent, bool isEntry)
  		{		
			string cmdSQL = @"
                select
                    CONN.id ID,
                    CONN.NAME NAME,
                    INP.INPUTFILEPATH INPUTFILEPATH,
                    INP.KIND KIND,
                    INP.NUMBEROFLINES  NUMBEROFLINES
                from tbinputconnection INP, tbconnection CONN
                where INP.id = CONN.id AND INP.KIND = " + InputConnectionType.FileInput.GetHashCode().ToString();

			int[] usedConnection = GetUsedInputConnections(excludeNFeJob, currentConnectionId, isEvent, isEntry);

			if ( usedConnection.Length > 0)
			{
				// Lists of 1000 or more ids are split into NOT IN clauses of at most 999 ids each,
				// joined with AND. For 2500 ids the pieces hold 999, 999 and 502 ids; the loop
				// stops when Skip(2997) yields nothing.
				if ( usedConnection.Length >= 1000 )
				{
					IEnumerable<int> inList  = null;

					int SKIP = 0;
					int TAKE = 999; 
								
					inList = usedConnection.ToList().Skip(SKIP).Take(TAKE);

					do 
					{
						cmdSQL += " AND CONN.ID NOT IN (" + string.Join(", ", inList) + ") ";

						SKIP += TAKE;			
						inList = usedConnection.ToList().Skip(SKIP).Take(TAKE);

					} while (inList.Count() != 0);
				}
				else
				{
					cmdSQL += " AND CONN.ID NOT IN (" + string.Join(", ", usedConnection) + ")";
				}
			}

			return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdSQL);	
		}
		/// <summary>
		/// Same as the overload above, except that the job is passed on so the executor scope comes
		/// from job.EntryExecutor when it is set.
		/// </summary>
		public DataSet FindAllNotUsedsFileInputConnection(bool excludeNFeJob, int currentConnectionId, TorrelioEntryJobVO job, bool isEvent, bool isEntry)
  		{		
			string cmdSQL = @"
                select
                    CONN.id ID,
                    CONN.NAME NAME,
                    INP.INPUTFILEPATH INPUTFILEPATH,
                    INP.KIND KIND,
                    INP.NUMBEROFLINES  NUMBEROFLINES
                from tbinputconnection INP, tbconnection CONN
                where INP.id = CONN.id AND INP.KIND = " + InputConnectionType.FileInput.GetHashCode().ToString();

			int[] usedConnection = GetUsedInputConnections(excludeNFeJob, currentConnectionId, job, isEvent, isEntry);

			if ( usedConnection.Length > 0)
			{
				if ( usedConnection.Length >= 1000 )
				{
					IEnumerable<int> inList  = null;

					int SKIP = 0;
					int TAKE = 999; 
								
					inList = usedConnection.ToList().Skip(SKIP).Take(TAKE);

					do 
					{
						cmdSQL += " AND CONN.ID NOT IN (" + string.Join(", ", inList) + ") ";

						SKIP += TAKE;			
						inList = usedConnection.ToList().Skip(SKIP).Take(TAKE);

					} while (inList.Count() != 0);
				}
				else
				{
					cmdSQL += " AND CONN.ID NOT IN (" + string.Join(", ", usedConnection) + ")";
				}
			}

			return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdSQL);	
		}
  		/// <summary>
  		/// Same shape as the file listing, filtered on the SpoolInput kind.
  		/// </summary>
  		public DataSet FindAllSpoolInputConnection()
  		{		
			string cmdSQL = @"
                select
                    CONN.id ID,
                    CONN.NAME NAME,
                    INP.INPUTFILEPATH INPUTFILEPATH,
                    INP.KIND KIND,
                    INP.NUMBEROFLINES  NUMBEROFLINES
                from tbinputconnection INP, tbconnection CONN
                where INP.id = CONN.id AND INP.KIND = " + InputConnectionType.SpoolInput.GetHashCode().ToString();

			return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdSQL);	
		}

		public DataSet FindAllNotUsedsSpoolInputConnection(int currentConnectionId)
  		{		
			string cmdSQL = @"
                select
                    CONN.id ID,
                    CONN.NAME NAME,
                    INP.INPUTFILEPATH INPUTFILEPATH,
                    INP.KIND KIND,
                    INP.NUMBEROFLINES  NUMBEROFLINES
                from tbinputconnection INP, tbconnection CONN
                where INP.id = CONN.id AND INP.KIND = " + InputConnectionType.SpoolInput.GetHashCode().ToString();

			// With isEvent and isEntry left at false, every job's INPUTCONNECTIONID and event
			// connection id count as used.
			int[] usedConnection = GetUsedInputConnections(false, currentConnectionId);

			if ( usedConnection.Length > 0)
			{
				if ( usedConnection.Length >= 1000 )
				{
					IEnumerable<int> inList  = null;

					int SKIP = 0;
					int TAKE = 999; 
								
					inList = usedConnection.ToList().Skip(SKIP).Take(TAKE);

					do 
					{
						cmdSQL += " AND CONN.ID NOT IN (" + string.Join(", ", inList) + ") ";

						SKIP += TAKE;			
						inList = usedConnection.ToList().Skip(SKIP).Take(TAKE);

					} while (inList.Count() != 0);
				}
				else
				{
					cmdSQL += " AND CONN.ID NOT IN (" + string.Join(", ", usedConnection) + ")";
				}
			}

			return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdSQL);	
		}
		/// <summary>
		/// No kind filter is needed because TBDATABASEINPUTCONNECTION holds only database inputs.
		/// </summary>
		public DataSet FindAllDataBaseInputConnection()
  		{		
			string cmdSQL = @"
                select
                    CONN.id ID,
                    CONN.NAME NAME,
                    DBC.CONNECTIONSTRING,
                    DBC.TABLENAME,
                    DBC.PROVIDERKIND
                from tbdatabaseinputconnection DBC, tbconnection CONN
                where DBC.id = CONN.id";


			return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdSQL);	
		}

		/// <summary>
        /// Retorna o inputconnectionvo que está sendo usado no job a partir da jobkey
        /// </summary>
        /// <param name="jobKey"></param>
        /// <returns>InputConnectionVO</returns>
		public InputConnectionVO FindDataBaseInputConnectionByJobKey(string jobKey)
  		{
			// The job key is bound as a parameter. Only the first returned row is used, and a
			// missing job yields null.
			DataBaseParameters par = new DataBaseParameters(DatabaseContext.Instance.Provider);
			string cmdSQL = string.Format("SELECT INPUTCONNECTIONID FROM TBNDDJOB WHERE JOBKEY = {0}JOBKEY", dbProvider.DBParameterPrefix());
			par.Add("JOBKEY", jobKey);
			DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdSQL, par);
			
			if (ds.Tables[0].Rows.Count == 0) return null;

			var inputConnectionId = GetInt(ds.Tables[0].Rows[0][0]);

			// Delegates to FindInputConnectionById, so the returned object is whatever subclass
			// the stored kind selects.
			return FindInputConnectionById(inputConnectionId);
		}

		/// <summary>
		/// Database inputs not used by any job apart from currentConnectionId, using the same
		/// 999-id chunking as the file listing.
		/// </summary>
		public DataSet FindAllNotUsedsDataBaseInputConnection(int currentConnectionId)
  		{		
			string cmdSQL = @"
                select
                    CONN.id ID,
                    CONN.NAME NAME,
                    DBC.CONNECTIONSTRING,
                    DBC.TABLENAME,
                    DBC.PROVIDERKIND
                from tbdatabaseinputconnection DBC, tbconnection CONN
                where DBC.id = CONN.id";

			int[] usedConnection = GetUsedInputConnections(false, currentConnectionId);

			if ( usedConnection.Length > 0)
			{
				if ( usedConnection.Length >= 1000 )
				{
					IEnumerable<int> inList  = null;

					int SKIP = 0;
					int TAKE = 999; 
								
					inList = usedConnection.ToList().Skip(SKIP).Take(TAKE);

					do 
					{
						cmdSQL += " AND CONN.ID NOT IN (" + string.Join(", ", inList) + ") ";

						SKIP += TAKE;			
						inList = usedConnection.ToList().Skip(SKIP).Take(TAKE);

					} while (inList.Count() != 0);
				}
				else
				{
					cmdSQL += " AND CONN.ID NOT IN (" + string.Join(", ", usedConnection) + ")";
				}
			}

			return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdSQL);	
		}
		#endregion 	
		/// <summary>
		/// Both filters are optional; a value equal to InitField.iNumberOpt leaves that condition
		/// out.
		/// </summary>
		public DataSet GetTORRELIOLinkComponent(int id, int groupid)
		{
			string cmdSQL = @"SELECT NLC.ID as NDDLINKCOMPONENTID, NLC.KIND as NDDLINKCOMPONENTKIND, NLC.GROUPID, NLC.OUTPUTID FROM TBNDDLINKCOMPONENT NLC ";
            DataBaseParameters par = new DataBaseParameters(DatabaseContext.Instance.Provider);
    		string where = string.Empty;

			if (id != InitField.iNumberOpt)
			{
				where += "AND NLC.ID = {0}ID ";
				par.Add("ID", id);
			}

			if (groupid != InitField.iNumberOpt)
			{
				where += "AND NLC.GROUPID = {0}GROUPID ";
				par.Add("GROUPID", groupid);
			}

			// Each fragment starts with "AND ", and Substring(4) strips it from the first one.
			// With both filters the result is " WHERE NLC.ID = {0}ID AND NLC.GROUPID = {0}GROUPID
			// ".
			cmdSQL += (where.Length > 0) ? " WHERE " + where.Substring(4) : string.Empty;

			// Formatting runs after the WHERE clause is assembled, so the placeholders inside the
			// fragments also get the provider prefix.
			cmdSQL = string.Format(cmdSQL, dbProvider.DBParameterPrefix());
			DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdSQL, par);

			return ds;
		}

		/// <summary>
		/// Returns every ID of the named table as a long, or an empty list if the table has no
		/// rows.
		/// </summary>
		public List<long> FindAllConnectionIDsByTable(string tableName)
		{
			string cmdSQL = @"SELECT ID FROM " + tableName;
			DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdSQL);

			List<long> lst = new List<long>();
			foreach (DataRow row in ds.Tables[0].Rows) 
				lst.Add(Convert.ToInt64(row["ID"]));

			return lst;
		}
		
		/// <summary>
		/// Only the id and path are filled; the name stays unset. When several rows share the path,
		/// the first one returned is used.
		/// </summary>
		public InputConnectionVO FindFileInputConnectionByPath(string path)
  		{
            DataBaseParameters par = new DataBaseParameters(DatabaseContext.Instance.Provider);
			string cmdSQL = "select * from tbinputconnection INP where INP.INPUTFILEPATH = {0}INPUTFILEPATH and INP.kind = 0";
			cmdSQL = string.Format(cmdSQL, dbProvider.DBParameterPrefix());
			par.Add("INPUTFILEPATH", path);

			var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdSQL, par);
			if (ds.Tables[0].Rows.Count == 0) return null;
			var row = ds.Tables[0].Rows[0];

			var kind = Convert.ToInt32(row["kind"]);
			// The stored kind is checked again before building the VO. Any other kind returns
			// null.
			if (kind == (int) InputConnectionType.FileInput)
			{
				FileInputConnectionVO input = new FileInputConnectionVO();
				input.inputFilePath = Convert.ToString(row["inputfilepath"]);
				input.id = Convert.ToInt32(row["id"]);			
				return input;
			}
			return null;
  		}

		/// <summary>
		/// Collects the input connection ids that jobs reference. With excludeNFeJobs, jobs of kind
		/// 1 are left out of the scan.
		/// </summary>
		private int[] GetUsedInputConnections(bool excludeNFeJobs, int currentConnectionId, bool isEvent = false, bool isEntry = false)
		{
			List<int> usedConnection = new List<int>();
			List<int> usedConnectionExecutors = new List<int>();

			string command = @"SELECT INPUTCONNECTIONID, ENTRYXML, KIND FROM TBNDDJOB";

			if (excludeNFeJobs) command += " WHERE KIND <> 1";
			
			DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, command);

			foreach (DataRow row in ds.Tables[0].Rows)
			{

				// For entry lookups that are not event lookups, Entry and
				// EntryConfigurationIntegration jobs contribute only the event connection id from
				// their ENTRYXML, not their INPUTCONNECTIONID.
				if (isEntry && !isEvent && !row.IsNull("KIND") && 
					(Convert.ToInt32(row["KIND"]) == (int)TorrelioJobType.Entry || Convert.ToInt32(row["KIND"]) == (int)TorrelioJobType.EntryConfigurationIntegration))
				{
					if (!row.IsNull("ENTRYXML"))
					{
						string entryXML = Convert.ToString(row["ENTRYXML"]);

						if (entryXML.Contains("<EventInputConnectionId>"))
						{
							// Parsing happens only after the cheap Contains test. First() takes
							// the first EventInputConnectionId element found and throws if its
							// value is not numeric.
							XDocument entryDoc = XDocument.Parse(entryXML);
							if (! isEvent) usedConnection.Add(Convert.ToInt32(entryDoc.Descendants().Elements("EventInputConnectionId").First().Value)); // Evento
						}
					}
				}
				else 
				{
					// All other jobs contribute their INPUTCONNECTIONID and, unless isEvent is
					// set, their event connection id.
					if (!row.IsNull("INPUTCONNECTIONID")) usedConnection.Add(Convert.ToInt32(row["INPUTCONNECTIONID"]));
					
					if (!row.IsNull("ENTRYXML"))
					{
						string entryXML = Convert.ToString(row["ENTRYXML"]);

						if (entryXML.Contains("<EventInputConnectionId>"))
						{
							XDocument entryDoc = XDocument.Parse(entryXML);
							if (! isEvent) usedConnection.Add(Convert.ToInt32(entryDoc.Descendants().Elements("EventInputConnectionId").First().Value)); // Evento
						}
					}
				}
			}


			if (isEntry)
			{
				// Finds the entry instance of the job that uses currentConnectionId. It then
				// collects input connections of jobs whose executor is outside that instance, so
				// jobs sharing the instance are not counted as used.
				command = @"select INPUTCONNECTIONID from tbnddjob where ENTRYEXECUTORID not in (select distinct id from TBENTRYEXECUTOR where ENTRYINSTANCEID = (select distinct ex.ENTRYINSTANCEID from tbnddjob job inner join TBENTRYEXECUTOR ex on job.ENTRYEXECUTORID = ex.ID where INPUTCONNECTIONID = " + currentConnectionId.ToString() + "))";

				ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, command);
				
				foreach (DataRow row in ds.Tables[0].Rows)
				{
					if (!row.IsNull("INPUTCONNECTIONID")) usedConnectionExecutors.Add(Convert.ToInt32(row["INPUTCONNECTIONID"]));
				}
			}

			usedConnection.AddRange(usedConnectionExecutors);

			// Duplicates are kept, which does not change a NOT IN result. Removing
			// currentConnectionId keeps the connection being edited selectable.
			int[] ret = usedConnection.Where(x => x != currentConnectionId).ToArray();

			return ret;
		}

		/// <summary>
		/// Unlike the overload above, Entry-type jobs always add their event id here. The executor
		/// query also runs for event lookups, and the event ids in those jobs' XML count as well.
		/// </summary>
		private int[] GetUsedInputConnections(bool excludeNFeJobs, int currentConnectionId, TorrelioEntryJobVO job, bool isEvent = false, bool isEntry = false)
		{
			List<int> usedConnection = new List<int>();
			List<int> usedConnectionExecutors = new List<int>();

			string command = @"SELECT INPUTCONNECTIONID, ENTRYXML, KIND FROM TBNDDJOB";

			if (excludeNFeJobs) command += " WHERE KIND <> 1";
			
			DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, command);

			foreach (DataRow row in ds.Tables[0].Rows)
			{

				if (isEntry && ! isEvent && !row.IsNull("KIND") && 
					(Convert.ToInt32(row["KIND"]) == (int)TorrelioJobType.Entry || Convert.ToInt32(row["KIND"]) == (int)TorrelioJobType.EntryConfigurationIntegration))
				{
					if (!row.IsNull("ENTRYXML"))
					{
						string entryXML = Convert.ToString(row["ENTRYXML"]);

						if (entryXML.Contains("<EventInputConnectionId>"))
						{
							XDocument entryDoc = XDocument.Parse(entryXML);
							usedConnection.Add(Convert.ToInt32(entryDoc.Descendants().Elements("EventInputConnectionId").First().Value)); // Evento
						}
					}	
				}
				else 
				{
					if (!row.IsNull("INPUTCONNECTIONID")) usedConnection.Add(Convert.ToInt32(row["INPUTCONNECTIONID"]));

					if (!row.IsNull("ENTRYXML"))
					{
						string entryXML = Convert.ToString(row["ENTRYXML"]);

						if (entryXML.Contains("<EventInputConnectionId>"))
						{
							XDocument entryDoc = XDocument.Parse(entryXML);
							if (! isEvent) usedConnection.Add(Convert.ToInt32(entryDoc.Descendants().Elements("EventInputConnectionId").First().Value)); // Evento
						}
					}	
				}
				
			}
			
			// The non-short-circuit | evaluates both flags; the result equals isEntry || isEvent.
			if (isEntry | isEvent)
			{
				long currentExecutorId = 0;

				// job is dereferenced here, so it must not be null whenever isEntry or isEvent is
				// true. The value read is the executor's EntryInstanceId, which is compared with
				// ENTRYINSTANCEID.
				if (job.EntryExecutor != null) currentExecutorId = job.EntryExecutor.EntryInstanceId;
				
				string selectCommand = string.Empty;
				if (currentExecutorId != 0) selectCommand = @"SELECT INPUTCONNECTIONID, ENTRYXML FROM TBNDDJOB WHERE ENTRYEXECUTORID NOT IN (SELECT ID FROM TBENTRYEXECUTOR WHERE ENTRYINSTANCEID = " + currentExecutorId + ")";
				else
				{
					// With no instance on the job, the instance is taken from the job already
					// using currentConnectionId, as in the other overload.
					selectCommand = @"select INPUTCONNECTIONID, ENTRYXML from tbnddjob where ENTRYEXECUTORID not in (select distinct id from TBENTRYEXECUTOR where ENTRYINSTANCEID = (select distinct ex.ENTRYINSTANCEID from tbnddjob job inner join TBENTRYEXECUTOR ex on job.ENTRYEXECUTORID = ex.ID where INPUTCONNECTIONID = " + currentConnectionId.ToString() + "))";
				}		

				ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, selectCommand);

				foreach (DataRow row in ds.Tables[0].Rows)
				{
					if (!row.IsNull("INPUTCONNECTIONID")) usedConnectionExecutors.Add(Convert.ToInt32(row["INPUTCONNECTIONID"]));

					if (!row.IsNull("ENTRYXML"))
					{
						string entryXML = Convert.ToString(row["ENTRYXML"]);

						if (entryXML.Contains("<EventInputConnectionId>"))
						{
							XDocument entryDoc = XDocument.Parse(entryXML);
							usedConnectionExecutors.Add(Convert.ToInt32(entryDoc.Descendants().Elements("EventInputConnectionId").First().Value)); // Evento
						}
					}	
				}
			}

			usedConnection.AddRange(usedConnectionExecutors);

			int[] ret = usedConnection.Where(x => x != currentConnectionId).ToArray();

			return ret;
		}

        
		#endregion

		#region WayConnection

		/// <summary>
		/// Loads one way connection by id, or returns null if the join finds no row. A database
		/// NULL in NAME or XMLDATA would make the string casts throw.
		/// </summary>
		public WayConnectionVO FindWayConnectionByCode(long id)
  		{	

			string command =
@"
                SELECT CONN.ID, CONN.NAME, WAY.XMLDATA
                FROM TBWAYCONNECTION WAY
                     INNER JOIN TBCONNECTION CONN ON WAY.ID = CONN.ID
                WHERE CONN.ID = " + id.ToString();

			DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, command);

			if (ds.Tables[0].Rows.Count == 0) return null;
			
			var way = new WayConnectionVO();
			DataRow row = ds.Tables[0].Rows[0];
			way.id = GetInt(row["ID"]);
			way.name = (string) row["NAME"];
			way.XmlData = (string) row["XMLDATA"];
			way.ConnectionType = OutputConnectionType.Way;
			
			// DecodeWayFields fills the remaining fields from the stored XML, the format
			// EncodeWayFields writes.
			DecodeWayFields(way.XmlData, way);

			return way;
  		}

		/// <summary>
		/// Builds the XMLDATA text: a way root holding the table names, compiled flag and
		/// eMonitorPoolerDays, then one field element per WayFields entry in list order. No XML
		/// declaration is written.
		/// </summary>
		protected string EncodeWayFields(WayConnectionVO wcvo)
		{
			System.IO.StringWriter stringWriter;
			XmlTextWriter xmlTextWriter;

			stringWriter = new System.IO.StringWriter();
			xmlTextWriter = new XmlTextWriter(stringWriter);
					
			xmlTextWriter.WriteStartElement("way");
			xmlTextWriter.WriteElementString("mastertablename", wcvo.MasterTableName);
			xmlTextWriter.WriteElementString("childtablename", wcvo.ChildTableName);
			xmlTextWriter.WriteElementString("compiled", wcvo.Compiled.ToString());
			xmlTextWriter.WriteElementString("eMonitorPoolerDays", wcvo.eMonitorPoolerDays);
			xmlTextWriter.WriteStartElement("fields");

			for (int i = 0; i < wcvo.WayFields.Count; i++)
			{
  				TORRELIOWayFieldVO waytFieldVo = wcvo.WayFields[i];
				xmlTextWriter.WriteStartElement("field");
				xmlTextWriter.WriteElementString("order", waytFieldVo.Order.ToString());
				xmlTextWriter.WriteElementString("name", waytFieldVo.FieldName);				
				xmlTextWriter.WriteElementString("columnname", waytFieldVo.ColumnName);
				xmlTextWriter.WriteElementString("displayname", waytFieldVo.DisplayName);
				// Field kind and data type are written as their short numeric values, not enum
				// names.
				xmlTextWriter.WriteElementString("kind", ((short)waytFieldVo.FieldType).ToString());

				xmlTextWriter.WriteElementString("datatype", ((short)waytFieldVo.DataType).ToString());
				
				// assertment and filterType are written only for Filter fields. Other field types
				// omit both elements.
				if(waytFieldVo.FieldType == WayFieldType.Filter)
				{
					xmlTextWriter.WriteElementString("assertment", waytFieldVo.Assertment);
					// The "d" format writes the enum's decimal value.
					xmlTextWriter.WriteElementString("filterType", ((Enum)waytFieldVo.FilterType).ToString("d"));
				}
				xmlTextWriter.WriteEndElement();
			}

			// The first call closes fields and the second closes the way root.
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			// Close flushes the writer so the StringWriter holds the complete document before it
			// is read.
			xmlTextWriter.Close();
  		
			return stringWriter.ToString();
		}

		#endregion
	}
}
