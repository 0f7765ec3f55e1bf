/*
 * Stores named sets of clearable fields in table TBCLEARABLEFIELDS, keeping each set's field list
 * as a small XML string in its XML column. Reads go through FillClearableField, which maps one row
 * and decodes that XML into ClearableField objects. Inserts and updates encode the list back with
 * EncodeClearableFieldsXml, so the two helpers must keep the same clearableFields/field layout.
 * Every statement runs on the inherited dbConnection and dbTransaction. Removal first counts the
 * TBNDDJOB rows that point at the set and refuses with a BusinessException while any remain.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.VO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;

namespace JalvaTec.Services.DAO.Core
{
    /// <summary>
    /// Data access for clearable field sets; each statement puts dbProvider's parameter prefix
    /// before its parameter names.
    /// </summary>
    public class AbstractClearableFieldDAOImpl : AbstractDAOImpl, IClearableFieldDAO
    {
        /// <summary>
        /// Returns one object per table row, in whatever order the database gives; an empty table
        /// yields an empty list, not null.
        /// </summary>
        public List<ClearableFields> FindAllClearableFields()
        {
            List<ClearableFields> clearableFieldsList = new List<ClearableFields>();
            string query = "SELECT * FROM TBCLEARABLEFIELDS";

            DataSet clearableFieldsDs = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
            foreach (DataRow dr in clearableFieldsDs.Tables[0].Rows)
            {
                ClearableFields cfc = new ClearableFields();
                FillClearableField(dr, cfc);
                clearableFieldsList.Add(cfc);
            }
            return clearableFieldsList;
        }

        /// <summary>
        /// When no row has this ID the result is a fresh ClearableFields with default values rather
        /// than null, so callers must check Id or Name themselves.
        /// </summary>
        public ClearableFields FindClearableFieldsById(Int32 id)
        {
            ClearableFields cfc = new ClearableFields();
            string parameterPrefix = dbProvider.DBParameterPrefix();

            //criando o objeto Parameter para informar os parâmetros da sql a serem substituídos
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            IDataParameter dataParameter = dbProvider.CreateParameter(parameterPrefix + "ID", id, ParameterDirection.Input, DbType.Int32);
            parameters.Add(dataParameter);

            string query = "SELECT * FROM TBCLEARABLEFIELDS WHERE ID = {0}ID";
            string sql = string.Format(query, parameterPrefix);
            
            DataSet clearableFieldsDs = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
            if (clearableFieldsDs.Tables[0].Rows.Count > 0)
                FillClearableField(clearableFieldsDs.Tables[0].Rows[0], cfc);
            return cfc;
        }

        /// <summary>
        /// Maps one row; TYPE is read through Int16 before the enum cast, and an XML column that is
        /// not well-formed XML makes LoadXml throw.
        /// </summary>
        private void FillClearableField(DataRow row, ClearableFields cfc)
        {
            cfc.Id = Convert.ToInt32(row["ID"].ToString());
            cfc.Name = row["NAME"].ToString();
            cfc.Type = (ClearableFielsTypeEnum)Convert.ToInt16(row["TYPE"].ToString());
            cfc.ClearableFieldsCollection = DecodeClearableFieldsXml(row["XML"].ToString());
        }

        /// <summary>
        /// The database assigns ID; the passed object's Id is neither read nor set here.
        /// </summary>
        public void InsertClearableFields(ClearableFields cfc)
        {
            var sql = string.Format("INSERT INTO TBCLEARABLEFIELDS(NAME,XML, TYPE) VALUES({0}NAME,{0}XML, {0}TYPE)", dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("NAME", cfc.Name);
            parameters.Add("XML", EncodeClearableFieldsXml(cfc.ClearableFieldsCollection));
            // Type is stored as the enum's GetHashCode value, which FillClearableField reads back
            // through Convert.ToInt16.
            parameters.Add("TYPE", cfc.Type.GetHashCode());
            
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Checks job references first, then deletes on the same connection and transaction.
        /// </summary>
        public void RemoveClearableFields(Int32 id)
        {
            string parameterPrefix = dbProvider.DBParameterPrefix();

            //criando o objeto Parameter para informar os parâmetros da sql a serem substituídos
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            IDataParameter dataParameter = dbProvider.CreateParameter(parameterPrefix + "ID", id, ParameterDirection.Input, DbType.Int32);
            parameters.Add(dataParameter);

            string consultaQuantidadeJobs = "SELECT COUNT(*) FROM TBNDDJOB WHERE CLEARABLEFIELDSID = {0}ID";
            string sql = string.Format(consultaQuantidadeJobs, parameterPrefix);

            // COUNT(*) comes back as a scalar object; Convert.ToInt32 turns it into the number of
            // jobs using this set.
            int quantidade = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, parameters));

            if(quantidade > 0)
                throw new BusinessException("Não é possível excluir a limpeza de campos selecionada pois está vinculada a um Job.");
            else
            {
                string query = "DELETE FROM TBCLEARABLEFIELDS WHERE ID = {0}ID";
                sql = string.Format(query, parameterPrefix);

                // The parameter collection is cleared and the ID parameter created again before
                // the DELETE runs.
                parameters.Clear();
                dataParameter = dbProvider.CreateParameter(parameterPrefix + "ID", id, ParameterDirection.Input, DbType.Int32);
                parameters.Add(dataParameter);

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);    
            }
            
        }

        /// <summary>
        /// Only NAME and XML are written, so TYPE keeps its stored value; an Id that matches no row
        /// changes nothing.
        /// </summary>
        public void UpdateClearableFields(ClearableFields cfc)
        {
            var sql = string.Format("UPDATE TBCLEARABLEFIELDS SET NAME = {0}NAME, XML = {0}XML WHERE ID = {0}ID", dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("NAME", cfc.Name);
            parameters.Add("XML", EncodeClearableFieldsXml(cfc.ClearableFieldsCollection));
            parameters.Add("ID", cfc.Id);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Two fields with EId "A" and "B" give the declaration followed by
        /// &lt;clearableFields&gt;&lt;field&gt;A&lt;/field&gt;&lt;field&gt;B&lt;/field&gt;&lt;/clearableFields&gt;;
        /// an empty list gives just the root element. EId text is appended as is.
        /// </summary>
        private string EncodeClearableFieldsXml(List<ClearableField> clearableFields)
        {
            StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?><clearableFields>");
            foreach (ClearableField field in clearableFields)
                xml.Append("<field>" + field.EId + "</field>");
            xml.Append("</clearableFields>");
            return xml.ToString();
        }

        private List<ClearableField> DecodeClearableFieldsXml(String xml)
        {
            List<ClearableField> list = new List<ClearableField>();
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver set, LoadXml fetches no external DTDs or entities.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xml);
            // Only field elements directly under the clearableFields root are read, and each one's
            // InnerText becomes a ClearableField, so the A/B example decodes back to two fields.
            foreach (XmlNode node in xmlDoc.SelectNodes("/clearableFields/field"))
                list.Add(new ClearableField(node.InnerText));
            return list;
        }
    }
}
