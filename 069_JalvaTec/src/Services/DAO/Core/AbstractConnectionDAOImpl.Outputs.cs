/*
 * Reads and writes the MDFe, file-output and database-output connection types, looks up input
 * connections, and gathers document data for nullification. Each typed connection keeps its own
 * table row, which shares its ID with a TBCONNECTION row. Inserts call AddConnection first to get
 * that ID, and updates call UpdateConnection before touching the typed table. Removals run
 * VerifyExistProcess, then refuse if TBNDDLINKCOMPONENT still references the ID, and only then
 * call RemoveConnections and delete the typed row. Every statement runs on the shared dbConnection
 * and dbTransaction, and each {0} placeholder in parameterized SQL is replaced by the provider's
 * parameter prefix before execution.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Services.Business.Nullify;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.InputConnection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.OutputConnection;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace JalvaTec.Services.DAO.Core
{
    //IMPLEMENTAÇÃO ABSTRATA DO ACESSO AS INFORMAÇÕES DE CONEXÃO E DE TIPOS DE CONEXÃO
    public abstract partial class AbstractConnectionDAOImpl : AbstractDAOImpl, IConnectionDAO, IDatabaseDAO
    {
        // Metodos de conexões de MDFE
        public MdfeConnectionVO FindMdfeByCabUFAmbient(String cabVersion, int ufCode, int ambType, bool isCancel)
        {
            // Chooses which version column is compared with the CABVERSION parameter: a cancel
            // lookup matches on CABVERSIONCANCELING, any other lookup on
            // CABVERSIONMDFESYNCHRONOUS.
            string auxCab = isCancel ? "CABVERSIONCANCELING" : "CABVERSIONMDFESYNCHRONOUS";
            // {1} is a column name pasted in by string.Format, not a bound value. {0} is the
            // parameter prefix, so each {0}NAME becomes a bound parameter.
            string SQL = @"SELECT
                                CON.ID,
                                CON.NAME,
                                MDFERECEIPT,
                                MDFEEVENT,
                                MDFEREGRESS,
                                MDFECONSULTATION, 
                                MDFESTATUS, 
                                MDFEQRCODE, 
                                MDFEDFECONSULTATION,
                                CABVERSIONRECEIPT, 
                                CABVERSIONEVENT, 
                                CABVERSIONREGRESS,
                                CABVERSIONCONSULTATION,
                                CABVERSIONSTATUS,
                                CABVERSIONQRCODE,
                                AMBIENTTYPE,
                                UF,
                                LOTSTOOFFLINE,
                                CONFIGXML,
                                MDFECONSULTNOTCLOSED,
                                CABVERSIONCONSULTNOTCLOSED,
                                CABVERSIONDFECONSULTATION, 
                                CABVERSIONMDFESYNCHRONOUS, 
                                MDFESYNCHRONOUS
                           FROM 
                                TBMDFECONNECTION MDFE,
                                TBCONNECTION CON
                           WHERE 
                                MDFE.ID = CON.ID AND
                                {1} = {0}CABVERSION AND
                                UF = {0}UF AND
                                AMBIENTTYPE = {0}AMBIENTTYPE";

            // Fills both slots in one pass. With a prefix p and isCancel false, the filter line
            // becomes "CABVERSIONMDFESYNCHRONOUS = pCABVERSION".
            SQL = string.Format(SQL, dbProvider.DBParameterPrefix(), auxCab);
            // Parameter names are added without the prefix and must match the placeholder names in
            // the SQL text.
            DataBaseParameters parametersSQL = new DataBaseParameters(dbProvider);
            parametersSQL.Add("CABVERSION", cabVersion, ParameterDirection.Input);
            parametersSQL.Add("UF", ufCode, ParameterDirection.Input);
            parametersSQL.Add("AMBIENTTYPE", ambType, ParameterDirection.Input);

            // Runs inside the current transaction, so rows written earlier in the same transaction
            // are visible here.
            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text,
                                                            SQL, parametersSQL);

            // No matching row gives null. If several rows match, only the first is mapped.
            if (dataSet.Tables[0].Rows.Count == 0)
                return null;

            // Row-to-object mapping is left to FillMDFeConnection, which
            // FindAllMdfeConnectionsByUF also uses. Both queries return the same 24 column names.
            MdfeConnectionVO mdfe = new MdfeConnectionVO();
            this.FillMDFeConnection(mdfe, dataSet.Tables[0].Rows[0]);

            return mdfe;
        }

        /// <summary>
        /// Writes the shared TBCONNECTION data through UpdateConnection first, then every
        /// TBMDFECONNECTION column for the same ID. If no row has that ID, the second statement
        /// changes nothing.
        /// </summary>
        public void SetMdfeConnection(MdfeConnectionVO objMdfeConnection)
        {
            UpdateConnection(objMdfeConnection);
            String SQL = @"UPDATE TBMDFECONNECTION SET
                        MDFERECEIPT = {0}MDFERECEIPT,
                        MDFEEVENT = {0}MDFEEVENT,
                        MDFEREGRESS = {0}MDFEREGRESS,
                        MDFECONSULTATION = {0}MDFECONSULTATION,
                        MDFESTATUS = {0}MDFESTATUS,
                        MDFEQRCODE = {0}MDFEQRCODE,
                        CABVERSIONRECEIPT = {0}CABVERSIONRECEIPT,
                        CABVERSIONEVENT = {0}CABVERSIONEVENT,
                        CABVERSIONREGRESS = {0}CABVERSIONREGRESS,
                        CABVERSIONCONSULTATION = {0}CABVERSIONCONSULTATION,
                        CABVERSIONSTATUS = {0}CABVERSIONSTATUS,
                        CABVERSIONQRCODE = {0}CABVERSIONQRCODE,
                        AMBIENTTYPE = {0}AMBIENTTYPE,
                        UF = {0}UF,
                        LOTSTOOFFLINE = {0}LOTSTOOFFLINE,
                        CONFIGXML = {0}CONFIGXML, 
                        MDFECONSULTNOTCLOSED = {0}MDFECONSULTNOTCLOSED,
                        CABVERSIONCONSULTNOTCLOSED = {0}CABVERSIONCONSULTNOTCLOSED,
                        MDFEDFECONSULTATION = {0}MDFEDFECONSULTATION,
                        CABVERSIONDFECONSULTATION = {0}CABVERSIONDFECONSULTATION,
                        MDFESYNCHRONOUS = {0}MDFESYNCHRONOUS,
                        CABVERSIONMDFESYNCHRONOUS = {0}CABVERSIONMDFESYNCHRONOUS
                    WHERE ID = {0}ID";

            // Only {0} is used here, so every placeholder becomes the provider prefix.
            SQL = String.Format(SQL, dbProvider.DBParameterPrefix());

            // The parameter collection is built from DatabaseContext.Instance.Provider, while the
            // SQL prefix above comes from the dbProvider field.
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("MDFERECEIPT", objMdfeConnection.MdfeReceipt);
            parameters.Add("MDFEEVENT", objMdfeConnection.MdfeEvent);
            parameters.Add("MDFEREGRESS", objMdfeConnection.MdfeRegress);
            parameters.Add("MDFECONSULTATION", objMdfeConnection.MdfeConsultation);
            parameters.Add("MDFESTATUS", objMdfeConnection.MdfeStatus);
            parameters.Add("MDFEQRCODE", objMdfeConnection.MdfeQrcode);
            parameters.Add("CABVERSIONRECEIPT", objMdfeConnection.CabReceipt);
            parameters.Add("CABVERSIONEVENT", objMdfeConnection.CabEvents);
            parameters.Add("CABVERSIONREGRESS", objMdfeConnection.CabRegress);
            parameters.Add("CABVERSIONCONSULTATION", objMdfeConnection.CabConsultation);
            parameters.Add("CABVERSIONSTATUS", objMdfeConnection.CabStatus);
            parameters.Add("CABVERSIONQRCODE", objMdfeConnection.CabQrcode);
            parameters.Add("AMBIENTTYPE", objMdfeConnection.AmbientType);
            parameters.Add("UF", objMdfeConnection.Uf);
            parameters.Add("LOTSTOOFFLINE", objMdfeConnection.NumberLotsToOffline);
            // CONFIGXML is not a plain property. It is produced from the whole object by
            // EncodeMDFeConnectionConfigXml.
            parameters.Add("CONFIGXML", EncodeMDFeConnectionConfigXml(objMdfeConnection));
            parameters.Add("MDFECONSULTNOTCLOSED", objMdfeConnection.MdfeConsultNotClosed);
            parameters.Add("CABVERSIONCONSULTNOTCLOSED", objMdfeConnection.CabConsultNotClosed);
            parameters.Add("MDFEDFECONSULTATION", objMdfeConnection.MdfeConsultDFe);
            parameters.Add("CABVERSIONDFECONSULTATION", objMdfeConnection.CabConsultDFe);
            parameters.Add("MDFESYNCHRONOUS", objMdfeConnection.MdfeSynchronous);
            parameters.Add("CABVERSIONMDFESYNCHRONOUS", objMdfeConnection.CabSynchronous);
            // ID is bound last and only drives the WHERE clause. It is never changed by this
            // update.
            parameters.Add("ID", objMdfeConnection.id);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, SQL, parameters, false);
        }

        /// <summary>
        /// Deletion runs in a fixed order: process check, link-component check, MDFe-specific
        /// checks, connection variables, then the MDFe row. Any throw happens before this method
        /// deletes anything.
        /// </summary>
        public void RemoveMdfeConnection(int id)
        {
            VerifyExistProcess(id);

            // Counts link components that use this connection as their output. The id is an int,
            // so the concatenated text is always a plain number.
            string SQL = "SELECT COUNT(OUTPUTID) FROM TBNDDLINKCOMPONENT WHERE OUTPUTID = " + id.ToString();

            Object verificationResult = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction,
                                                 CommandType.Text, SQL);

            // The scalar is compared by its string form, so any count other than zero goes to the
            // exception branch.
            if (verificationResult.ToString() == "0")
            {
                // Can throw a BusinessException, which stops the removal before RemoveConnections
                // or the DELETE run.
                this.CheckMDFeConnectionAreInEntryJob(id);

                //Removendo as variaveis de conexao
                RemoveConnections(new int[] { id });

                // The typed row is deleted after RemoveConnections has been called for the same
                // id.
                SQL = "DELETE FROM TBMDFECONNECTION WHERE ID = " + id.ToString();

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction,
                                               CommandType.Text, SQL);
            }
            else
            {
                throw new BusinessException("A Conexão não pode ser excluída pois está ligada a um TORRELIOJob.");
            }
        }

        /// <summary>
        /// Refuses deletion in two cases: a destined-document consultation still names this
        /// connection, or an entry MDFe job's stored XML refers to it. Returns normally only when
        /// neither is found.
        /// </summary>
        private void CheckMDFeConnectionAreInEntryJob(int id)
        {
            var sql = "SELECT COUNT(ID) FROM TBDESTCONSULTATION WHERE CONNECTIONID = " + id.ToString();
            // Counts consultation rows whose CONNECTIONID is this id. Any non-zero count stops the
            // removal.
            var DFeConsultResult = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql);

            if (DFeConsultResult.ToString() != "0")
                throw new BusinessException("A Conexão não pode ser excluída pois está vinculada a uma consulta de documentos destinados.");

            // GetHashCode on an enum value yields its underlying integer, so KIND is compared with
            // the numeric value of EntryMDFe.
            var nfeQueryString = $"SELECT ENTRYXML FROM TBNDDJOB WHERE KIND = {TorrelioJobType.EntryMDFe.GetHashCode()}";
            var result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, nfeQueryString);

            // Every entry MDFe job is scanned in memory, because the reference lives inside the
            // ENTRYXML text and not in a column.
            foreach (DataRow item in result.Tables[0].Rows)
            {
                // Rows with a database null or an empty ENTRYXML are skipped and cannot block the
                // deletion.
                if(!item.IsNull("ENTRYXML"))
                {
                    var entryXml = item["ENTRYXML"].ToString();
                    if (!string.IsNullOrEmpty(entryXml))
                    {
                        // Plain substring search for the exact element text. For id 7 the pattern
                        // is "<MDFeConnectionDFeID>7</MDFeConnectionDFeID>". The opening tag keeps
                        // it from matching 17, and the closing tag keeps it from matching 70.
                        var occurrence = entryXml.IndexOf($"<MDFeConnectionDFeID>{id}</MDFeConnectionDFeID>");

                        if (occurrence != -1)
                            throw new BusinessException("A Conexão não pode ser excluída pois está ligada a um Entry MDFe Job.");
                    }
                }
            }
        }

        /// <summary>
        /// Returns the raw DataSet of every MDFe connection with upper-case column aliases.
        /// FillMDFeConnection reads these aliases when FindAllMdfeConnectionsByUF maps a row.
        /// </summary>
        public DataSet FindAllMdfeConnections()
        {
            String SQL = @"
                select
                    con.id as ID,
                    con.name as NAME,
                    mdfe.MDFERECEIPT as MDFERECEIPT,
                    mdfe.MDFEEVENT as MDFEEVENT,
                    mdfe.MDFEREGRESS as MDFEREGRESS,
                    mdfe.MDFECONSULTATION as MDFECONSULTATION,
                    mdfe.MDFESTATUS as MDFESTATUS,
                    mdfe.MDFEQRCODE as MDFEQRCODE,
                    mdfe.cabversionreceipt as CABVERSIONRECEIPT,
                    mdfe.CABVERSIONEVENT as CABVERSIONEVENT,
                    mdfe.cabversionregress as CABVERSIONREGRESS,
                    mdfe.cabversionconsultation as CABVERSIONCONSULTATION,
                    mdfe.cabversionstatus as CABVERSIONSTATUS,
                    mdfe.CABVERSIONQRCODE as CABVERSIONQRCODE,
                    mdfe.ambienttype as AMBIENTTYPE,
                    mdfe.uf as UF,
                    mdfe.lotstooffline as LOTSTOOFFLINE,
                    mdfe.MDFECONSULTNOTCLOSED as MDFECONSULTNOTCLOSED,
                    mdfe.CABVERSIONCONSULTNOTCLOSED as CABVERSIONCONSULTNOTCLOSED,
                    mdfe.MDFEDFECONSULTATION as MDFEDFECONSULTATION,
                    mdfe.CABVERSIONDFECONSULTATION as CABVERSIONDFECONSULTATION,
                    mdfe.CONFIGXML as CONFIGXML,
                    mdfe.MDFESYNCHRONOUS as MDFESYNCHRONOUS,
                    mdfe.CABVERSIONMDFESYNCHRONOUS as CABVERSIONMDFESYNCHRONOUS
                from
                    tbconnection con,  tbmdfeconnection mdfe
                where
                    con.id = mdfe.id";

            DataSet dataset = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction,
                                                            CommandType.Text, SQL);
            return dataset;
        }

        /// <summary>
        /// Loads all MDFe connections and filters in memory with ordinal string equality on the
        /// stringified UF and AMBIENTTYPE columns. A stored UF of 12 matches "12" but not "012".
        /// The result is an empty list, never null, when nothing matches.
        /// </summary>
        public List<MdfeConnectionVO> FindAllMdfeConnectionsByUF(String UF, String tpAmb)
        {
            List<MdfeConnectionVO> Lista = new List<MdfeConnectionVO>();

            foreach (DataRow dataRow in FindAllMdfeConnections().Tables[0].Rows)
            {
                // Both conditions must hold. A row is kept only if its UF and its ambient type
                // each equal the given text exactly.
                if (dataRow["UF"].ToString().Equals(UF) && dataRow["AMBIENTTYPE"].ToString().Equals(tpAmb))
                {
                    MdfeConnectionVO mdfeCon = new MdfeConnectionVO();
                    FillMDFeConnection(mdfeCon, dataRow);
                    Lista.Add(mdfeCon);
                }
            }

            return Lista;
        }

        #region FILE OUTPUT

        // Metodos de conexões de FILE OUTPUT
        public DataSet FindAllFileOutputConnections()
        {
            // Returns ID, NAME and OUTPUTFILEPATH for every file-output connection, joined on the
            // shared ID.
            String SQL = @"
                select
                    CONN.ID ID,
                    CONN.NAME NAME,
                    FILECONN.OUTPUTFILEPATH OUTPUTFILEPATH
                from
                    TBFILECONNECTION FILECONN, tbconnection CONN
                where
                    FILECONN.ID = CONN.ID";

            DataSet dataset = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction,
                                                            CommandType.Text, SQL);
            return dataset;

        }

        /// <summary>
        /// AddConnection returns the new shared ID and it is written back into the object. The
        /// TBFILECONNECTION row then reuses it, and callers see the assigned id afterwards.
        /// </summary>
        public void InsertFileOutputConnection(FileOutputConnectionVO objConnection)
        {
            objConnection.id = AddConnection(objConnection); // Insere na tabela geral e cria o ID

            string SQL = string.Empty;
            SQL = @"INSERT INTO TBFILECONNECTION (ID, OUTPUTFILEPATH) VALUES ({0}ID, {0}OUTPUTFILEPATH)";
            // Replaces {0} with the provider prefix, so the values are bound as parameters.
            SQL = String.Format(SQL, dbProvider.DBParameterPrefix());

            DataBaseParameters parametersSQL = new DataBaseParameters(dbProvider);
            parametersSQL.Add("ID", objConnection.id);
            parametersSQL.Add("OUTPUTFILEPATH", objConnection.OutputFilePath);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text,
                                           SQL, parametersSQL, false);
        }

        /// <summary>
        /// Returns null when no file-output connection has this id. For database nulls,
        /// Convert.ToString gives an empty string.
        /// </summary>
        public FileOutputConnectionVO FindFileOutputByCode(int id)
        {
            String SQL = @"
                select
                    CONN.ID ID,
                    CONN.NAME NAME,
                    FILECONN.OUTPUTFILEPATH OUTPUTFILEPATH
                from
                    TBFILECONNECTION FILECONN, tbconnection CONN
                where
                    FILECONN.ID = CONN.ID AND CONN.ID = " + id.ToString();

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction,
                                                           CommandType.Text, SQL);

            if (dataSet.Tables[0].Rows.Count == 0)
                return null;

            DataRow dr = dataSet.Tables[0].Rows[0];
            FileOutputConnectionVO connection = new FileOutputConnectionVO();

            // The row comes from the join, so ID and NAME are the TBCONNECTION values for the same
            // connection.
            connection.id = Convert.ToInt32(dr["ID"]);
            connection.name = Convert.ToString(dr["NAME"]);
            connection.OutputFilePath = Convert.ToString(dr["OUTPUTFILEPATH"]);

            return connection;
        }

        /// <summary>
        /// Same removal order as the MDFe case, but without the consultation and entry-job checks.
        /// </summary>
        public void RemoveFileOutputConnection(int id)
        {
            VerifyExistProcess(id);

            string SQL = string.Empty;
            // The placeholder object is replaced by the scalar result before it is read.
            Object verificationResult = new Object();
            SQL = "SELECT COUNT(OUTPUTID) FROM TBNDDLINKCOMPONENT WHERE OUTPUTID = " + id.ToString();

            verificationResult = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction,
                                                 CommandType.Text, SQL);

            // A non-zero link-component count throws instead of deleting, leaving both the
            // variables and the file row in place.
            if (verificationResult.ToString() == "0")
            {
                //Removendo as variaveis de conexao
                RemoveConnections(new int[] { id });

                SQL = "DELETE FROM TBFILECONNECTION WHERE ID = " + id.ToString();

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction,
                                               CommandType.Text, SQL);
            }
            else
            {
                throw new BusinessException("A Conexão não pode ser excluída pois está vinculada a um TORRELIOJob.");
            }
        }

        /// <summary>
        /// Updates the shared connection data first, then the output path for the same ID.
        /// </summary>
        public void UpdateFileOutputConnection(FileOutputConnectionVO obj)
        {
            UpdateConnection(obj);

            string SQL = "UPDATE TBFILECONNECTION SET OUTPUTFILEPATH = {0}OUTPUTFILEPATH WHERE ID = {0}ID";
            SQL = String.Format(SQL, dbProvider.DBParameterPrefix());

            DataBaseParameters parametersSQL = new DataBaseParameters(dbProvider);
            parametersSQL.Add("OUTPUTFILEPATH", obj.OutputFilePath);
            parametersSQL.Add("ID", obj.id);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text,
                                           SQL, parametersSQL, false);

        }

        #endregion

        #region DATA BASE OUTPUT

        // Metodo de conexões de DataBase output
        public DataSet FindAllDatabaseOutputConnections()
        {
            // Lists every database-output connection with its connection string, job key, table,
            // provider kind and encoding flag.
            String SQL = @"
                select
                    CONN.ID ID,
                    CONN.NAME NAME,
                    DB.CONNECTIONSTRING CONNECTIONSTRING,
                    DB.JOBKEY JOBKEY,
                    DB.TABLENAME TABLENAME,
                    DB.PROVIDERKIND PROVIDERKIND,
                    DB.USEJOBENCODING USEJOBENCODING
                from
                    TBDATABASECONNECTION DB, tbconnection CONN
                where
                    DB.ID = CONN.ID";

            DataSet dataset = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction,
                                                            CommandType.Text, SQL);
            return dataset;
        }

        /// <summary>
        /// Takes the new ID from AddConnection before inserting the typed row, as the file-output
        /// insert does. PROVIDERKIND is stored as the enum's integer.
        /// </summary>
        public void InsertDatabaseOutputConnection(DataBaseOutputConnectionVO objConnection)
        {
            objConnection.id = AddConnection(objConnection); // Insere na tabela geral e cria o ID

            string SQL = string.Empty;
            SQL = @"INSERT INTO TBDATABASECONNECTION (ID, CONNECTIONSTRING, JOBKEY, TABLENAME, PROVIDERKIND, USEJOBENCODING) VALUES ({0}ID, {0}CONNECTIONSTRING, {0}JOBKEY, {0}TABLENAME, {0}PROVIDERKIND, {0}USEJOBENCODING)";
            SQL = String.Format(SQL, dbProvider.DBParameterPrefix());

            DataBaseParameters parametersSQL = new DataBaseParameters(dbProvider);
            parametersSQL.Add("ID", objConnection.id);
            parametersSQL.Add("CONNECTIONSTRING", objConnection.ConnectionString);
            parametersSQL.Add("JOBKEY", objConnection.JobKey);
            parametersSQL.Add("TABLENAME", objConnection.TableName);
            parametersSQL.Add("PROVIDERKIND", (int)objConnection.DataBaseProvider);
            // Boolean.GetHashCode gives 1 for true and 0 for false, so the flag is stored as a
            // number. FindDatabaseOutputByCode reads it back with Convert.ToBoolean.
            parametersSQL.Add("USEJOBENCODING", objConnection.UseJobEncoding.GetHashCode());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text,
                                           SQL, parametersSQL, false);
        }

        /// <summary>
        /// Returns null when the id has no database-output row. Otherwise it maps the first row of
        /// the join.
        /// </summary>
        public DataBaseOutputConnectionVO FindDatabaseOutputByCode(int id)
        {
            String SQL = @"
                select
                    CONN.ID ID,
                    CONN.NAME NAME,
                    DB.CONNECTIONSTRING CONNECTIONSTRING,
                    DB.JOBKEY JOBKEY,
                    DB.TABLENAME TABLENAME,
                    DB.PROVIDERKIND PROVIDERKIND,
                    DB.USEJOBENCODING USEJOBENCODING
                from
                    TBDATABASECONNECTION DB, tbconnection CONN
                where
                    DB.ID = CONN.ID AND CONN.ID = " + id.ToString();

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction,
                                                           CommandType.Text, SQL);

            if (dataSet.Tables[0].Rows.Count == 0)
                return null;

            DataRow dr = dataSet.Tables[0].Rows[0];
            DataBaseOutputConnectionVO connection = new DataBaseOutputConnectionVO();

            connection.id = Convert.ToInt32(dr["ID"]);
            connection.name = Convert.ToString(dr["NAME"]);
            connection.ConnectionString = Convert.ToString(dr["CONNECTIONSTRING"]);
            connection.JobKey = Convert.ToString(dr["JOBKEY"]);
            connection.TableName = Convert.ToString(dr["TABLENAME"]);
            // Reverses the (int) cast used on insert and update. A stored 3 becomes (DBProviders)3
            // whether or not that value is named in the enum.
            connection.DataBaseProvider = (DBProviders)Convert.ToInt32(dr["PROVIDERKIND"]);
            // Convert.ToBoolean on a numeric column treats any non-zero value as true. The stored
            // 1 and 0 map back to true and false.
            connection.UseJobEncoding = Convert.ToBoolean(dr["USEJOBENCODING"]);

            return connection;
        }

        /// <summary>
        /// Follows the file-output removal order: process check, link-component count, connection
        /// variables, then the TBDATABASECONNECTION row.
        /// </summary>
        public void RemoveDatabaseOutputConnection(int id)
        {
            VerifyExistProcess(id);

            string SQL = string.Empty;
            Object verificationResult = new Object();
            SQL = "SELECT COUNT(OUTPUTID) FROM TBNDDLINKCOMPONENT WHERE OUTPUTID = " + id.ToString();

            verificationResult = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction,
                                                 CommandType.Text, SQL);

            // Only a zero link-component count lets the deletion go ahead.
            if (verificationResult.ToString() == "0")
            {
                //Removendo as variaveis de conexao
                RemoveConnections(new int[] { id });

                SQL = "DELETE FROM TBDATABASECONNECTION WHERE ID = " + id.ToString();

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction,
                                               CommandType.Text, SQL);
            }
            else
            {
                throw new BusinessException("A Conexão não pode ser excluída pois está vinculada a um TORRELIOJob.");
            }
        }

        /// <summary>
        /// UpdateConnection runs first, then every typed column except ID is overwritten from the
        /// object.
        /// </summary>
        public void UpdateDatabaseOutputConnection(DataBaseOutputConnectionVO obj)
        {
            UpdateConnection(obj);

            string SQL = @"UPDATE TBDATABASECONNECTION SET CONNECTIONSTRING = {0}CONNECTIONSTRING, PROVIDERKIND = {0}PROVIDERKIND, JOBKEY = {0}JOBKEY, TABLENAME = {0}TABLENAME, USEJOBENCODING = {0}USEJOBENCODING WHERE ID = {0}ID";
            SQL = String.Format(SQL, dbProvider.DBParameterPrefix());

            DataBaseParameters parametersSQL = new DataBaseParameters(dbProvider);
            parametersSQL.Add("CONNECTIONSTRING", obj.ConnectionString);
            parametersSQL.Add("PROVIDERKIND", (int)obj.DataBaseProvider);
            parametersSQL.Add("JOBKEY", obj.JobKey);
            parametersSQL.Add("TABLENAME", obj.TableName);
            // Uses the same 1/0 encoding of the boolean as the insert, so reads stay consistent.
            parametersSQL.Add("USEJOBENCODING", obj.UseJobEncoding.GetHashCode());
            parametersSQL.Add("ID", obj.id);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, SQL, parametersSQL, false);
        }

        #endregion

        /// <summary>
        /// Matches the path case-insensitively by lowering both the column and the argument.
        /// "C:\In\Data" and a stored "c:\IN\data" both become "c:\in\data". Returns the first
        /// matching ID, or -1 when none exists.
        /// </summary>
        public int FindInputConnectiobByPath(String inputFilePath)
        {
            String SQL = @"SELECT ID FROM TBINPUTCONNECTION
                            WHERE LOWER(INPUTFILEPATH) = {0}INPUTFILEPATH";
            SQL = String.Format(SQL, dbProvider.DBParameterPrefix());

            DataBaseParameters parametersSQL = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // A null inputFilePath throws here, before any query runs.
            parametersSQL.Add("INPUTFILEPATH", inputFilePath.ToLower());

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text,
                                                            SQL, parametersSQL);
            if (dataSet.Tables[0].Rows.Count > 0)
            {
                return Convert.ToInt32(dataSet.Tables[0].Rows[0][0]);
            }
            else
                return -1;
        }

        /// <summary>
        /// Merges file-type input rows and database input rows into one shape. Columns that one
        /// side lacks are filled with typed nulls. Database rows get the literal KIND 2 and
        /// NUMBEROFLINES 0.
        /// </summary>
        public virtual DataSet GetInputConnection(int id)
        {
            String SQL = @"
                select
                    CONN.id ID,
                    CONN.NAME NAME,
                    INP.INPUTFILEPATH INPUTFILEPATH,
                    INP.KIND KIND,
                    INP.NUMBEROFLINES  NUMBEROFLINES,
                    cast(null as varchar(255)) as DBCONNECTIONSTRING,
                    cast(null as varchar(255)) as DBTABLENAME,
                    cast(null as varchar(255)) as DBPROVIDERKIND
                from tbinputconnection INP, tbconnection CONN
                where INP.id = CONN.id {0}

                union

                select
                    CONN.id ID,
                    CONN.NAME NAME,
                    cast(null as varchar(255)) as INPUTFILEPATH,
                    2 as KIND,
                    0 as NUMBEROFLINES,
                    DBC.CONNECTIONSTRING DBCONNECTIONSTRING,
                    DBC.TABLENAME DBTABLENAME,
                    DBC.PROVIDERKIND DBPROVIDERKIND
                from tbdatabaseinputconnection DBC, tbconnection CONN
                where DBC.id = CONN.id {0}";

            // {0} appears in both halves of the UNION, so one format call filters both by id.
            // Passing InitField.iNumberOpt leaves the filter empty and returns every input
            // connection.
            SQL = id != InitField.iNumberOpt ? string.Format(SQL, "AND CONN.ID = " + id.ToString()) : string.Format(SQL, string.Empty);

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction,
                                                           CommandType.Text, SQL);
            return dataSet;
        }

        /// <summary>
        /// Builds one NullifyDataVO from several logged documents: the lowest and highest document
        /// numbers plus the distinct CNPJs, series and job ids found among them.
        /// </summary>
        public NullifyDataVO FindDocumentsInfoForNullify(long[] documentIds)
        {
            string concatIds = string.Empty;

            // Joins the ids with commas, so [5, 9] becomes "5,9," and then "5,9" once the trailing
            // comma is removed.
            foreach (var item in documentIds)
                concatIds = concatIds + item.ToString() + ",";

            // An empty array becomes "0", which keeps the IN list non-empty.
            if (concatIds.Length > 0)
                concatIds = concatIds.Remove(concatIds.Length - 1);
            else
                concatIds = "0";

            String SQL = @"
                SELECT 
                    JOBID AS JOB,
                    CNPJEMITSTR AS CNPJ,
                    DOCUMENTNUMBER AS DOCNUM,
                    SERIE AS SERIE
                FROM TBLOGDOCUMENT
                WHERE
	                LOGDOCID IN 
	                (
		                {0}
	                )
                ORDER BY DOCNUM ASC";

            // The id list is pasted directly into the IN clause. All values are longs, so it holds
            // only digits and commas.
            SQL = string.Format(SQL, concatIds);

            var dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction,
                                                            CommandType.Text, SQL);

            // No matching log documents gives null, so the Min and Max below always see at least
            // one number.
            if (dataSet.Tables[0].Rows.Count == 0)
                return null;

            List<long> docNumbers = new List<long>();
            NullifyDataVO nullifyData = new NullifyDataVO();

            // Collects every document number and adds each CNPJ, series and job id only once, kept
            // as text. The order follows the ascending DOCNUM sort.
            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                
                docNumbers.Add(Convert.ToInt64(dataRow["DOCNUM"]));

                if (!nullifyData.CNPJs.Contains(dataRow["CNPJ"].ToString()))
                    nullifyData.CNPJs.Add(dataRow["CNPJ"].ToString());

                if (!nullifyData.Series.Contains(dataRow["SERIE"].ToString()))
                    nullifyData.Series.Add(dataRow["SERIE"].ToString());

                if (!nullifyData.JobIds.Contains(dataRow["JOB"].ToString()))
                    nullifyData.JobIds.Add(dataRow["JOB"].ToString());
            }

            // Numbers 12, 15 and 13 give InitialNumber 12 and FinalNumber 15. Gaps between them
            // are not checked.
            nullifyData.InitialNumber = docNumbers.Min();
            nullifyData.FinalNumber = docNumbers.Max();

            return nullifyData;
            
        }

        #region Métodos utilizados

        /// <summary>
        /// Creates the shared connection row first, then chooses the target table by the object's
        /// runtime type. File and spool inputs share TBINPUTCONNECTION; database inputs go to
        /// TBDATABASEINPUTCONNECTION.
        /// </summary>
        public void InsertInputConnection(InputConnectionVO input)
        {
            //Adicionando em conexão
            input.id = AddConnection(input);
            string stmt = string.Empty;
            DataBaseParameters parametersSQL = new DataBaseParameters(DatabaseContext.Instance.Provider);

            // File and spool inputs share one table. They are told apart only by the KIND value
            // stored with them.
            if (input is FileInputConnectionVO || input is SpoolInputConnectionVO )
            {
                // These columns are the ones GetInputConnection reads back in the first half of
                // its UNION.
                stmt = "INSERT INTO TBINPUTCONNECTION (ID, INPUTFILEPATH, KIND, NUMBEROFLINES) VALUES({0}ID, {0}INPUTFILEPATH, {0}KIND, {0}NUMBEROFLINES)";
                stmt = String.Format(stmt, dbProvider.DBParameterPrefix());

                parametersSQL.Add("ID", input.id);
                parametersSQL.Add("INPUTFILEPATH", input.inputFilePath);
                parametersSQL.Add("KIND", input.kind);
                parametersSQL.Add("NUMBEROFLINES", input.numberOfLines);
            }
            else if (input is DataBaseInputConnectionVO)
            {
                // Database inputs store the connection string, table and provider, which
                // GetInputConnection returns as DBCONNECTIONSTRING, DBTABLENAME and
                // DBPROVIDERKIND.
                stmt = "INSERT INTO TBDATABASEINPUTCONNECTION(ID, CONNECTIONSTRING, TABLENAME, PROVIDERKIND) VALUES({0}ID, {0}CONNECTIONSTRING, {0}TABLENAME, {0}PROVIDERKIND)";
                stmt = String.Format(stmt, dbProvider.DBParameterPrefix());

                parametersSQL.Add("ID", input.id);
                parametersSQL.Add("CONNECTIONSTRING", ((JalvaTec.Services.Business.InputConnection.DataBaseInputConnectionVO)input).ConnectionString);
                parametersSQL.Add("TABLENAME", ((JalvaTec.Services.Business.InputConnection.DataBaseInputConnectionVO)input).TableName);
                // The provider enum is stored as its integer value, matching how output
                // connections store PROVIDERKIND.
                parametersSQL.Add("PROVIDERKIND", (int)((JalvaTec.Services.Business.InputConnection.DataBaseInputConnectionVO)input).DataBaseProvider);
            }

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction,
                                           CommandType.Text, stmt, parametersSQL, false);
        }

        #endregion
    }
}
