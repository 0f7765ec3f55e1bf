/*
 * Inserts a technical manager and links it to enterprises, all on the inherited connection and
 * transaction. The manager row goes in first and its new ID is read back into the VO. Then link
 * rows for that ID are deleted, and one link row is inserted per enterprise. Both the delete and
 * the link inserts need the ID, so this order must hold.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.VO.Enterprise;
using JalvaTec.eForms.VO.TechnicalManager;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.Services.DAO.Oracle
{
    public class OracleTechnicalManagerDAOImpl : AbstractTechnicalManagerDAOImpl
    {
        public override void AddTechnicalManagers(TechnicalManagerVO technicalManagers, List<EnterpriseVO> enterprises)
        {
            string sql = string.Format(@"INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT) 
                    VALUES ({0}UF, {0}JOBTYPE, {0}CNPJ, {0}CONTACT, {0}EMAIL, {0}PHONE, {0}IDCSRT, {0}CSRT, {0}ISDEFAULT)", dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("UF", technicalManagers.Uf);
            parameters.Add("JOBTYPE", technicalManagers.JobType);
            parameters.Add("CNPJ", technicalManagers.Cnpj);
            parameters.Add("CONTACT", technicalManagers.Contact);
            parameters.Add("EMAIL", technicalManagers.Email);
            parameters.Add("PHONE", technicalManagers.Phone);
            parameters.Add("IDCSRT", technicalManagers.IdCSRT);
            // A non-blank CSRT is stored encrypted with the default key; a blank or null one is
            // stored as null.
            parameters.Add("CSRT", string.IsNullOrWhiteSpace(technicalManagers.CSRT) ? null : JalvaTec.Security.Cryptography.Encrypt(JalvaTec.Security.Cryptography.DefaultKey, technicalManagers.CSRT));
            // Boolean.GetHashCode gives 1 for true and 0 for false, so ISDEFAULT is stored as 1 or
            // 0.
            parameters.Add("ISDEFAULT", technicalManagers.IsDefault.GetHashCode());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, sql, parameters, false);

            // The new ID is this session's current value of the table's sequence, so another
            // session's insert cannot change it.
            technicalManagers.Id = dbProvider.GetIdentity("TBTECHNICALMANAGERS", dbConnection, dbTransaction);

            sql = string.Format(@"DELETE FROM TBENTERPRISETECHNICALMANAGERS WHERE TECHNICALMANAGERID = {0}TECHNICALMANAGERID", dbProvider.DBParameterPrefix());
            // The parameter collection is reused, so it is cleared before each statement.
            parameters.Clear();
            parameters.Add("TECHNICALMANAGERID", technicalManagers.Id);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, sql, parameters, false);

            // A null list leaves the manager with no links, and an enterprise listed twice gets
            // two link inserts.
            if (enterprises != null)
            {
                foreach (var enterprise in enterprises)
                {
                    sql = string.Format(@"INSERT INTO TBENTERPRISETECHNICALMANAGERS (ENTERPRISEID, TECHNICALMANAGERID) VALUES ({0}ENTERPRISEID, {0}TECHNICALMANAGERID)", dbProvider.DBParameterPrefix());
                    parameters.Clear();
                    parameters.Add("ENTERPRISEID", enterprise.Id);
                    parameters.Add("TECHNICALMANAGERID", technicalManagers.Id);
                    DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, sql, parameters, false);
                }
            }
        }
    }
}
