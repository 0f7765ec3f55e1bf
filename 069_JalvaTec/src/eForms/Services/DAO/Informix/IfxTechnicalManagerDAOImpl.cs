/*
 * Inserts a technical manager and then rebuilds its links to enterprises. The steps run in order:
 * insert into TBTECHNICALMANAGERS, read the new SERIAL8 id into technicalManagers.Id, delete
 * existing rows in TBENTERPRISETECHNICALMANAGERS for that id, then insert one link per enterprise.
 * Each statement uses the same dbConnection and dbTransaction, which the id read relies on to see
 * the insert just made.
 */
using JalvaTec.Security;
using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.eForms.VO.Enterprise;
using JalvaTec.eForms.VO.TechnicalManager;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.Util;
using System.Data.Common;
using JalvaTec.Core.DAL;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxTechnicalManagerDAOImpl : AbstractTechnicalManagerDAOImpl
    {
        public override void AddTechnicalManagers(TechnicalManagerVO technicalManagers, List<EnterpriseVO> enterprises)
        {
            string sqlQuery = string.Format(@"INSERT INTO TBTECHNICALMANAGERS (UF, JOBTYPE, CNPJ, CONTACT, EMAIL, PHONE, IDCSRT, CSRT, ISDEFAULT) 
                    VALUES ({0}UF, {0}JOBTYPE, {0}CNPJ, {0}CONTACT, {0}EMAIL, {0}PHONE, {0}IDCSRT, {0}CSRT, {0}ISDEFAULT)", dbProvider.DBParameterPrefix());

            DataBaseParameters paramsQuery = new DataBaseParameters(DatabaseContext.Instance.Provider);
            paramsQuery.Add("UF", (object)technicalManagers.Uf);
            paramsQuery.Add("JOBTYPE", (object)technicalManagers.JobType);
            paramsQuery.Add("CNPJ", (object)technicalManagers.Cnpj);
            paramsQuery.Add("CONTACT", (object)technicalManagers.Contact);
            paramsQuery.Add("EMAIL", (object)technicalManagers.Email);
            paramsQuery.Add("PHONE", (object)technicalManagers.Phone);
            paramsQuery.Add("IDCSRT", (object)technicalManagers.IdCSRT);
            // Blank or whitespace CSRT values are stored as null. Any other value is encrypted
            // with Cryptography.DefaultKey before binding.
            paramsQuery.Add("CSRT", (object)(string.IsNullOrWhiteSpace(technicalManagers.CSRT) ? null : Cryptography.Encrypt(Cryptography.DefaultKey, technicalManagers.CSRT)));
            // For a bool, GetHashCode gives 1 for true and 0 for false, so ISDEFAULT stores 1 or
            // 0.
            paramsQuery.Add("ISDEFAULT", (object)technicalManagers.IsDefault.GetHashCode());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlQuery, paramsQuery, false);

            // The new ID is the last SERIAL8 value this session inserted, so another session's
            // insert cannot change it.
            sqlQuery = "SELECT DBINFO('serial8') FROM systables WHERE tabid = 1";

            // The id is written back onto the caller's object, and the link statements below
            // depend on it.
            technicalManagers.Id = Convert.ToInt64(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlQuery));

            // Removing existing links first means the final links match exactly the enterprises
            // passed in.
            sqlQuery = string.Format("DELETE FROM TBENTERPRISETECHNICALMANAGERS WHERE TECHNICALMANAGERID = {0}TECHNICALMANAGERID", dbProvider.DBParameterPrefix());

            // The same collection is reused, so clearing it stops the insert parameters from being
            // sent with the delete.
            paramsQuery.Clear();

            paramsQuery.Add("TECHNICALMANAGERID", (object)technicalManagers.Id);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlQuery, paramsQuery, false);
            
            // A null or empty enterprises list leaves the manager with no links.
            if (enterprises != null)
            {
                foreach (var item in enterprises)
                {
                    sqlQuery = string.Format("INSERT INTO TBENTERPRISETECHNICALMANAGERS (ENTERPRISEID, TECHNICALMANAGERID) VALUES ({0}ENTERPRISEID, {0}TECHNICALMANAGERID)", dbProvider.DBParameterPrefix());

                    paramsQuery.Clear();

                    paramsQuery.Add("ENTERPRISEID", (object)item.Id);
                    paramsQuery.Add("TECHNICALMANAGERID", (object)technicalManagers.Id);

                    DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlQuery, paramsQuery, false);
                }
            }
        }
    }
}
