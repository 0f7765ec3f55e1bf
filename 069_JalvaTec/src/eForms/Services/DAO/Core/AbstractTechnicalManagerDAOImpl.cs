/*
 * Reads and writes technical manager rows, enterprise rows and the TBENTERPRISETECHNICALMANAGERS
 * link rows that join them. All SQL is plain text whose placeholders come from the inherited
 * dbProvider's prefix, and every method runs on the inherited dbConnection; all but
 * GetTechnicalManagers also pass dbTransaction. Enterprise CNPJ strings are split by
 * HelperXml.ParseTechnicalManagerCnpj into base, order and check-digit parts, which are stored as
 * separate columns. Lookups given a base-only value match rows whose order and check-digit columns
 * are NULL. Saving a manager rewrites its whole link set by deleting all its links and then
 * inserting one per enterprise, and removing a manager deletes its links before its row.
 */
using JalvaTec.Security;
using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.VO.Enterprise;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.TechnicalManager;
using JalvaTec.Services.DAO;
using JalvaTec.Util;
using JalvaTec.Services.Util;
using System.Web;

namespace JalvaTec.eForms.Services.DAO.Core
{
    /// <summary>
    /// Declared abstract, so only a derived class can be instantiated; dbConnection, dbTransaction
    /// and dbProvider used throughout come from AbstractDAOImpl.
    /// </summary>
    public abstract class AbstractTechnicalManagerDAOImpl : AbstractDAOImpl, ITechnicalManagerDAO
    {
        public DataSet GetTechnicalManagers()
        {
            // Returns every manager row ordered by ID; this is the one call here that passes no
            // transaction to DataBaseHelper.
            string sql = "SELECT * FROM TBTECHNICALMANAGERS ORDER BY ID";
            return DataBaseHelper.ExecuteDataSet(dbConnection, CommandType.Text, sql);
        }

        public DataSet GetTechnicalManager(long id)
        {
            // DBParameterPrefix supplies the provider's placeholder marker, so the same text works
            // for each provider while the value travels as the parameter named ID.
            string sql = $"SELECT * FROM TBTECHNICALMANAGERS WHERE ID = {dbProvider.DBParameterPrefix()}ID";
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add($"ID", id);
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);            
        }

        public DataSet GetTechnicalManager(string cnpj, int estateCode, TorrelioJobType jobType)
        {
            // These three are filled by ParseTechnicalManagerCnpj; any part it leaves null is sent
            // as DBNull below.
            long? baseCnpj;
            int? orderCnpj;
            int? dvCnpj;

            HelperXml.ParseTechnicalManagerCnpj(cnpj, out baseCnpj, out orderCnpj, out dvCnpj);
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            // Finds managers of one job type and state code that are linked to an enterprise with
            // the parsed CNPJ base; the order and check-digit filter is appended after the length
            // test below.
            string sql = $@"SELECT 
                                                TM.*
                                            FROM 
                                                TBENTERPRISETECHNICALMANAGERS ETM
                                                INNER JOIN TBENTERPRISE E 
                                                    ON ETM.ENTERPRISEID = E.ID
                                                INNER JOIN TBTECHNICALMANAGERS TM 
                                                    ON ETM.TECHNICALMANAGERID = TM.ID
                                            WHERE 
                                                TM.JOBTYPE = {dbProvider.DBParameterPrefix()}JOBTYPE 
                                                AND TM.UF = {dbProvider.DBParameterPrefix()}UF
                                                AND E.CNPJBASE = {dbProvider.DBParameterPrefix()}CNPJBASE";
            // GetHashCode on an enum returns its underlying integer value, so JOBTYPE is compared
            // with the enum's number.
            parameters.Add("JOBTYPE", jobType.GetHashCode());
            parameters.Add($"UF", estateCode);
            parameters.Add($"CNPJBASE", baseCnpj.HasValue ? baseCnpj.Value : (object)DBNull.Value);

            // A cnpj of exactly 8 characters is treated as a base-only value and matches only
            // enterprises whose order and check-digit columns are NULL; any other length requires
            // both to equal the parsed parts. cnpj must not be null, since its Length is read.
            if (cnpj.Length == 8)
            {
                // chamada com cnpj base incompleto
                sql += " AND CNPJORDEM IS NULL";
                sql += " AND CNPJDV IS NULL";
            }
            else 
            {
                // chamada com cnpj completo
                sql += $@" AND CNPJORDEM = {dbProvider.DBParameterPrefix()}CNPJORDEM
                                          AND CNPJDV = {dbProvider.DBParameterPrefix()}CNPJDV";

                // If parsing left a part null, DBNull is sent, and an equality test against NULL
                // matches no row, so the query then returns an empty set.
                parameters.Add($"CNPJORDEM", orderCnpj.HasValue ? orderCnpj.Value : (object)DBNull.Value);
                parameters.Add($"CNPJDV", dvCnpj.HasValue ? dvCnpj.Value : (object)DBNull.Value);
            }

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// Inserts the manager, stores its new ID on the passed object, then makes its links equal
        /// to the given list. Virtual, so a derived class can replace this path.
        /// </summary>
        public virtual void AddTechnicalManagers(TechnicalManagerVO technicalManagers, List<EnterpriseVO> enterprises)
        {
            string sql = $@"INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT, CONTROLLEDBYISSUER) 
                    VALUES ({dbProvider.DBParameterPrefix()}UF, {dbProvider.DBParameterPrefix()}JOBTYPE, {dbProvider.DBParameterPrefix()}CNPJ, {dbProvider.DBParameterPrefix()}CONTACT, {dbProvider.DBParameterPrefix()}EMAIL, {dbProvider.DBParameterPrefix()}PHONE, {dbProvider.DBParameterPrefix()}IDCSRT, {dbProvider.DBParameterPrefix()}CSRT, {dbProvider.DBParameterPrefix()}ISDEFAULT, {dbProvider.DBParameterPrefix()}CONTROLLEDBYISSUER)";

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add($"UF", technicalManagers.Uf);
            parameters.Add($"JOBTYPE", technicalManagers.JobType);
            parameters.Add($"CNPJ", technicalManagers.Cnpj);
            parameters.Add($"CONTACT", technicalManagers.Contact);
            parameters.Add($"EMAIL", technicalManagers.Email);
            parameters.Add($"PHONE", technicalManagers.Phone);
            parameters.Add($"IDCSRT", technicalManagers.IdCSRT);
            // A null, empty or whitespace CSRT is stored as null; any other value is encrypted
            // with Cryptography.DefaultKey before it reaches the table.
            parameters.Add($"CSRT", string.IsNullOrWhiteSpace(technicalManagers.CSRT) ? null : Cryptography.Encrypt(Cryptography.DefaultKey, technicalManagers.CSRT));
            // GetHashCode turns the flags into integers; for a bool that is 1 for true and 0 for
            // false, matching the ISDEFAULT = 1 filter in GetDefaultTecnicalManagerID.
            parameters.Add($"ISDEFAULT", technicalManagers.IsDefault.GetHashCode());
            parameters.Add($"CONTROLLEDBYISSUER", technicalManagers.EnableControlledByIssuer.GetHashCode());
            // ExecuteNonQuery is called with its final argument true here and its result becomes
            // the manager's Id; the link statements below all use that Id, so this insert must run
            // first.
            technicalManagers.Id = Convert.ToInt64(DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, true));

            // deleta todos os relacionamentos entre a ARE e as empresas para esta ARE
            sql = $"DELETE FROM TBENTERPRISETECHNICALMANAGERS WHERE TECHNICALMANAGERID = {dbProvider.DBParameterPrefix()}TECHNICALMANAGERID";
            // Clears any link rows already carrying this ID before the list is written, the same
            // sequence SetTechnicalManager uses.
            parameters.Clear();
            parameters.Add($"TECHNICALMANAGERID", technicalManagers.Id);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);

            // A null list leaves the manager with no links; each list entry, repeats included,
            // gets its own insert.
            if (enterprises != null)
            {
                foreach (EnterpriseVO enterprise in enterprises)
                {
                    sql = $"INSERT INTO TBENTERPRISETECHNICALMANAGERS (ENTERPRISEID, TECHNICALMANAGERID) VALUES ({dbProvider.DBParameterPrefix()}ENTERPRISEID, {dbProvider.DBParameterPrefix()}TECHNICALMANAGERID)";
                    parameters.Clear();
                    parameters.Add($"ENTERPRISEID", enterprise.Id);
                    parameters.Add($"TECHNICALMANAGERID", technicalManagers.Id);
                    DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
                }
            }
        }

        /// <summary>
        /// Overwrites every column of the row whose ID equals Id, then replaces its links
        /// wholesale. Passing null or an empty list removes every link of the manager.
        /// </summary>
        public void SetTechnicalManager(TechnicalManagerVO technicalManagers, List<EnterpriseVO> enterprises)
        {
            string sql = $@"UPDATE TBTECHNICALMANAGERS SET UF = {dbProvider.DBParameterPrefix()}UF, JOBTYPE = {dbProvider.DBParameterPrefix()}JOBTYPE, CNPJ = {dbProvider.DBParameterPrefix()}CNPJ, CONTACT = {dbProvider.DBParameterPrefix()}CONTACT, EMAIL = {dbProvider.DBParameterPrefix()}EMAIL, 
                    PHONE = {dbProvider.DBParameterPrefix()}PHONE, IDCSRT = {dbProvider.DBParameterPrefix()}IDCSRT, CSRT = {dbProvider.DBParameterPrefix()}CSRT, ISDEFAULT = {dbProvider.DBParameterPrefix()}ISDEFAULT, CONTROLLEDBYISSUER = {dbProvider.DBParameterPrefix()}CONTROLLEDBYISSUER WHERE ID = {dbProvider.DBParameterPrefix()}ID";
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add($"UF", technicalManagers.Uf);
            parameters.Add($"JOBTYPE", technicalManagers.JobType);
            parameters.Add($"CNPJ", technicalManagers.Cnpj);
            parameters.Add($"CONTACT", technicalManagers.Contact);
            parameters.Add($"EMAIL", technicalManagers.Email);
            parameters.Add($"PHONE", technicalManagers.Phone);
            parameters.Add($"IDCSRT", technicalManagers.IdCSRT);
            // As in AddTechnicalManagers, a blank CSRT writes null, so saving with an empty CSRT
            // clears the stored value instead of keeping it.
            parameters.Add($"CSRT", string.IsNullOrWhiteSpace(technicalManagers.CSRT) ? null : Cryptography.Encrypt(Cryptography.DefaultKey, technicalManagers.CSRT));
            parameters.Add($"ISDEFAULT", technicalManagers.IsDefault.GetHashCode());
            parameters.Add($"CONTROLLEDBYISSUER", technicalManagers.EnableControlledByIssuer.GetHashCode());
            parameters.Add($"ID", technicalManagers.Id);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);

            // The delete runs before the inserts so the final link set is exactly the given list,
            // with no rows left over from earlier saves.
            sql = $"DELETE FROM TBENTERPRISETECHNICALMANAGERS WHERE TECHNICALMANAGERID = {dbProvider.DBParameterPrefix()}TECHNICALMANAGERID";
            parameters.Clear();
            parameters.Add($"TECHNICALMANAGERID", technicalManagers.Id);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);

            if (enterprises != null)
            {
                foreach (EnterpriseVO enterprise in enterprises)
                {
                    sql = $"INSERT INTO TBENTERPRISETECHNICALMANAGERS (ENTERPRISEID, TECHNICALMANAGERID) VALUES ({dbProvider.DBParameterPrefix()}ENTERPRISEID, {dbProvider.DBParameterPrefix()}TECHNICALMANAGERID)";
                    parameters.Clear();
                    parameters.Add($"ENTERPRISEID", enterprise.Id);
                    parameters.Add($"TECHNICALMANAGERID", technicalManagers.Id);
                    DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
                }
            }
        }

        /// <summary>
        /// Link rows are deleted before the manager row, so no TBENTERPRISETECHNICALMANAGERS row is
        /// left pointing at the removed ID.
        /// </summary>
        public void RemoveTechnicalManager(long id)
        {
            // remove na tabela que relaciona a ARE com as empresas
            string sql = $"DELETE FROM TBENTERPRISETECHNICALMANAGERS WHERE TECHNICALMANAGERID = {dbProvider.DBParameterPrefix()}TECHNICALMANAGERID";
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add($"TECHNICALMANAGERID", id);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);

            sql = $"DELETE FROM TBTECHNICALMANAGERS WHERE ID = {dbProvider.DBParameterPrefix()}ID";
            parameters.Clear();
            parameters.Add("ID", id);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        public bool CanRemoveEnterprise(long enterpriseId)
        {
            // Returns true only when no link row references the enterprise; e.g. an enterprise
            // linked to two managers gives a count of 2 and false.
            string sql = $@"SELECT COUNT(ID) FROM TBENTERPRISETECHNICALMANAGERS WHERE ENTERPRISEID = {dbProvider.DBParameterPrefix()}ENTERPRISEID";
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add($"ENTERPRISEID", enterpriseId);
            int count = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, parameters));
            return count == 0;
        }

        public DataSet GetEnterprisesByTechnicalManager(long id)
        {
            // DISTINCT returns each enterprise once even if several link rows join it to the same
            // manager.
            string sql = $@"SELECT DISTINCT E.* FROM TBENTERPRISETECHNICALMANAGERS ETM
                                            INNER JOIN TBENTERPRISE E ON ETM.ENTERPRISEID = E.ID
                                            WHERE ETM.TECHNICALMANAGERID = {dbProvider.DBParameterPrefix()}ID";
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add($"ID", id);
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
        }

        public DataSet GetEnterprisesWithoutLinkTechnicalManager(TechnicalManagerVO technicalManager)
        {
            // Lists enterprises not linked to any manager with this manager's UF and job type; the
            // manager's own Id is not in the filter, so enterprises linked to it are excluded too.
            // E.g. with managers A and B both for UF 35 and job type 1, an enterprise linked only
            // to B is left out when asked for A.
            string sql = $@"SELECT * FROM TBENTERPRISE WHERE ID NOT IN (
										   SELECT ENTERPRISEID FROM TBENTERPRISETECHNICALMANAGERS ETM
										   INNER JOIN TBTECHNICALMANAGERS TM ON TM.ID = ETM.TECHNICALMANAGERID
										   WHERE TM.UF = {dbProvider.DBParameterPrefix()}UF AND TM.JOBTYPE = {dbProvider.DBParameterPrefix()}JOBTYPE)";
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add($"UF", technicalManager.Uf);
            parameters.Add($"JOBTYPE", technicalManager.JobType);

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
        }

        public long GetDefaultTecnicalManagerID(int uf, int jobType)
        {
            // Looks up the manager flagged as default for one state and job type.
            string sql = $"SELECT ID FROM TBTECHNICALMANAGERS WHERE ISDEFAULT = {dbProvider.DBParameterPrefix()}ISDEFAULT AND JOBTYPE = {dbProvider.DBParameterPrefix()}JOBTYPE AND UF = {dbProvider.DBParameterPrefix()}UF";
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add($"ISDEFAULT", 1);
            parameters.Add($"JOBTYPE", jobType);
            parameters.Add($"UF", uf);
            DataSet set = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
            // Returns -1 when no default exists; if several rows match, the first row returned is
            // used, and no ORDER BY fixes which one that is.
            if (set.Tables[0].Rows.Count == 0) return -1;
            return Convert.ToInt64(set.Tables[0].Rows[0]["ID"]);
        }

        public void AddEnterprise(EnterpriseVO enterprise)
        {
            long? baseCnpj;
            int? orderCnpj;
            int? dvCnpj;
            // The CNPJ is split so lookups can match on the numeric columns, while the raw string
            // is kept in CNPJSTR.
            HelperXml.ParseTechnicalManagerCnpj(enterprise.CNPJ, out baseCnpj, out orderCnpj, out dvCnpj);

            string sql = $@"INSERT INTO TBENTERPRISE 
                                            (
                                                NAME, 
                                                CNPJSTR, 
                                                CNPJBASE, 
                                                CNPJORDEM, 
                                                CNPJDV
                                            ) 
                                            VALUES 
                                            (
                                                {dbProvider.DBParameterPrefix()}NAME, 
                                                {dbProvider.DBParameterPrefix()}CNPJSTR, 
                                                {dbProvider.DBParameterPrefix()}CNPJBASE, 
                                                {dbProvider.DBParameterPrefix()}CNPJORDEM, 
                                                {dbProvider.DBParameterPrefix()}CNPJDV
                                            )";
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add($"NAME", enterprise.Name);
            // A null, empty or whitespace CNPJ is stored as NULL instead of text; each parsed part
            // falls back to NULL on its own when parsing leaves it unset, and rows with NULL order
            // and check digits are the ones the base-only branches elsewhere match.
            parameters.Add($"CNPJSTR", !string.IsNullOrWhiteSpace(enterprise.CNPJ) ? enterprise.CNPJ : (object)DBNull.Value);
            parameters.Add($"CNPJBASE", baseCnpj.HasValue ? baseCnpj.Value : (object)DBNull.Value);
            parameters.Add($"CNPJORDEM", orderCnpj.HasValue ? orderCnpj.Value : (object)DBNull.Value);
            parameters.Add($"CNPJDV", dvCnpj.HasValue ? dvCnpj.Value : (object)DBNull.Value);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        public void EditEnterprise(EnterpriseVO enterprise)
        {
            long? baseCnpj;
            int? orderCnpj;
            int? dvCnpj;
            // The split parts are recomputed from the new CNPJ, so CNPJBASE, CNPJORDEM and CNPJDV
            // stay consistent with CNPJSTR after the update.
            HelperXml.ParseTechnicalManagerCnpj(enterprise.CNPJ, out baseCnpj, out orderCnpj, out dvCnpj);

            string sql = $@"UPDATE TBENTERPRISE 
                                            SET 
                                                NAME = {dbProvider.DBParameterPrefix()}NAME,
                                                CNPJSTR = {dbProvider.DBParameterPrefix()}CNPJSTR,
                                                CNPJBASE = {dbProvider.DBParameterPrefix()}CNPJBASE,
                                                CNPJORDEM = {dbProvider.DBParameterPrefix()}CNPJORDEM,      
                                                CNPJDV = {dbProvider.DBParameterPrefix()}CNPJDV      
                                            WHERE 
                                                ID = {dbProvider.DBParameterPrefix()}ID";
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add($"NAME", enterprise.Name);
            parameters.Add($"CNPJSTR", !string.IsNullOrWhiteSpace(enterprise.CNPJ) ? enterprise.CNPJ : (object)DBNull.Value);
            parameters.Add($"CNPJBASE", baseCnpj.HasValue ? baseCnpj.Value : (object)DBNull.Value);
            parameters.Add($"CNPJORDEM", orderCnpj.HasValue ? orderCnpj.Value : (object)DBNull.Value);
            parameters.Add($"CNPJDV", dvCnpj.HasValue ? dvCnpj.Value : (object)DBNull.Value);
            parameters.Add($"ID", enterprise.Id);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        public bool ExistEnterprise(string enterpriseName, long id)
        {
            // The comparison ignores case: the column is lowered in SQL and the argument in C#, so
            // 'Alpha' and 'ALPHA' collide. ID <> id leaves out the row being edited, so saving an
            // enterprise under its own name is not a conflict.
            string sql = $"SELECT COUNT(ID) FROM TBENTERPRISE WHERE LOWER(NAME) = {dbProvider.DBParameterPrefix()}NAME AND ID <> {dbProvider.DBParameterPrefix()}ID";
            DataBaseParameters parameters = new DataBaseParameters();
            // enterpriseName must not be null, since ToLower is called on it.
            parameters.Add($"NAME", enterpriseName.ToLower());
            parameters.Add($"ID", id);
            object obj = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
            return Convert.ToInt32(obj) > 0;
        }

        public bool ExistEnterpriseWithCnpj(string cnpj, long id)
        {
            long? baseCnpj;
            int? orderCnpj;
            int? dvCnpj;
            HelperXml.ParseTechnicalManagerCnpj(cnpj, out baseCnpj, out orderCnpj, out dvCnpj);
            DataBaseParameters parameters = new DataBaseParameters();

            // Counts other enterprises (ID <> id) with the same CNPJ, following the same rule as
            // GetTechnicalManager: a value of exactly 8 characters matches only rows whose order
            // and check digits are NULL.
            string sql = $@"SELECT 
                                                COUNT(ID) 
                                           FROM 
                                                TBENTERPRISE 
                                           WHERE                                
                                                 ID <> {dbProvider.DBParameterPrefix()}ID
                                                 AND CNPJBASE = {dbProvider.DBParameterPrefix()}CNPJBASE";

            parameters.Add($"ID", id);
            parameters.Add($"CNPJBASE", baseCnpj.HasValue ? baseCnpj.Value : (object)DBNull.Value);

            if (cnpj.Length == 8)
            {
                // chamada com cnpj base incompleto
                sql += " AND CNPJORDEM IS NULL";
                sql += " AND CNPJDV IS NULL";
            }
            else
            {
                // chamada com cnpj completo
                sql += $@" AND CNPJORDEM = {dbProvider.DBParameterPrefix()}CNPJORDEM
                                          AND CNPJDV = {dbProvider.DBParameterPrefix()}CNPJDV";
                parameters.Add($"CNPJORDEM", orderCnpj.HasValue ? orderCnpj.Value : (object)DBNull.Value);
                parameters.Add($"CNPJDV", dvCnpj.HasValue ? dvCnpj.Value : (object)DBNull.Value);
            }

            object obj = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
            return Convert.ToInt32(obj) > 0;
        }

        public void RemoveEnterprise(long id)
        {
            // Deletes only the enterprise row and leaves TBENTERPRISETECHNICALMANAGERS untouched;
            // CanRemoveEnterprise reports whether link rows still reference the ID.
            string sql = $"DELETE FROM TBENTERPRISE WHERE ID = {dbProvider.DBParameterPrefix()}ID";
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add($"ID", id);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        public bool HasTecnicalManager(long id, int uf, string cnpj, int jobkey)
        {
            long? baseCnpj;
            int? orderCnpj;
            int? dvCnpj;
            HelperXml.ParseTechnicalManagerCnpj(cnpj, out baseCnpj, out orderCnpj, out dvCnpj);
            DataBaseParameters parameters = new DataBaseParameters();
            // Counts link rows that tie a manager other than id, with the same job type and UF, to
            // an enterprise with the given CNPJ base; a count above zero means another manager
            // already covers that enterprise.
            string sql = $@"SELECT 
                                                     COUNT(*) 
                                                FROM 
                                                    TBENTERPRISETECHNICALMANAGERS ETM
                                                    INNER JOIN TBENTERPRISE E 
                                                        ON ETM.ENTERPRISEID = E.ID
                                                    INNER JOIN TBTECHNICALMANAGERS TM 
                                                        ON ETM.TECHNICALMANAGERID = TM.ID
                                                    WHERE
                                                        TM.ID <> {dbProvider.DBParameterPrefix()}TECHNICALMANAGERID
                                                        AND TM.JOBTYPE = {dbProvider.DBParameterPrefix()}JOBKEY 
                                                        AND TM.UF = {dbProvider.DBParameterPrefix()}UF
                                                        AND E.CNPJBASE = {dbProvider.DBParameterPrefix()}CNPJBASE";
            parameters.Add($"TECHNICALMANAGERID", id);
            parameters.Add($"JOBKEY", jobkey);
            parameters.Add($"UF", uf);
            parameters.Add($"CNPJBASE", baseCnpj.HasValue ? baseCnpj.Value : (object)DBNull.Value);

            // Only lengths above 8 take the full-CNPJ branch, so any shorter value, not just
            // exactly 8 characters, is matched against NULL order and check digits, unlike
            // GetTechnicalManager and ExistEnterpriseWithCnpj, which test for exactly 8.
            if (cnpj.Length > 8)
            {
                // chamada com cnpj completo
                sql += $@" AND CNPJORDEM = {dbProvider.DBParameterPrefix()}CNPJORDEM
                                          AND CNPJDV = {dbProvider.DBParameterPrefix()}CNPJDV";
                parameters.Add($"CNPJORDEM", orderCnpj.HasValue ? orderCnpj.Value : (object)DBNull.Value);
                parameters.Add($"CNPJDV", dvCnpj.HasValue ? dvCnpj.Value : (object)DBNull.Value);
            }
            else
            {
                // chamada com cnpj base incompleto
                sql += " AND CNPJORDEM IS NULL";
                sql += " AND CNPJDV IS NULL";
            }

            object obj = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
            return Convert.ToInt32(obj) > 0;
        }
    }
}
