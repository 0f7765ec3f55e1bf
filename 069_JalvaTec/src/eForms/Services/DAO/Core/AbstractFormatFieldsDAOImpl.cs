/*
 * Stores named sets of field-formatting rules in the TBFORMATFIELDS table, keeping each set's
 * rules as one XML text column next to its name and type. Read methods turn every row into a
 * FormatFields object through FillFormatField, which parses the XML with DecodeFormatFieldsXml.
 * Insert and update build that XML with EncodeFormatFieldsXml, so both directions must keep the
 * same element order. Every query runs on the inherited connection and transaction, and parameter
 * names get the provider's prefix through DBParameterPrefix. Deletion is refused while a job row
 * or the general print settings still point at the set.
 */
using System.Collections.Generic;
using System.Data;
using System.Security;
using System.Text;
using System.Xml;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.VO;
using JalvaTec.Services.DAO;
using System;
using JalvaTec.Services;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.Services.DAO.Core
{

    /// <summary>
    /// Classe de persistência responsável pela manipulação nas tabelas usadas para o Controle de Impressão.
    /// </summary>
    public class AbstractFormatFieldsDAOImpl : AbstractDAOImpl, IFormatFieldsDAO
    {

        /// <summary>
        /// Loads every row without filtering and maps each one through FillFormatField, so an empty
        /// table gives an empty list rather than null.
        /// </summary>
        public List<FormatFields> FindAllFormatFields()
        {
            List<FormatFields> list = new List<FormatFields>();
            string query = "SELECT * FROM TBFORMATFIELDS";
            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                FormatFields ffc = new FormatFields();
                FillFormatField(row, ffc);
                list.Add(ffc);
            }
            return list;
        }

        /// <summary>
        /// Returns null when no row has the given ID; otherwise only the first returned row is
        /// mapped.
        /// </summary>
        public FormatFields FindFormatFieldsById(long id)
        {
            string query = "SELECT * FROM TBFORMATFIELDS WHERE ID = {0}ID";
            query = string.Format(query, dbProvider.DBParameterPrefix());
            DataBaseParameters dbParams = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dbParams.Add("ID", (object)id);
            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, dbParams);
            FormatFields ffc = new FormatFields();
            if (dataSet.Tables[0].Rows.Count > 0)
                FillFormatField(dataSet.Tables[0].Rows[0], ffc);
            else
                return null;
            return ffc;
        }

        /// <summary>
        /// The ID column is read as a 32-bit integer even though lookups take a long, and a row
        /// whose XML column is not well-formed makes LoadXml throw here.
        /// </summary>
        private void FillFormatField(DataRow row, FormatFields ffc)
        {
            ffc.Id = Convert.ToInt32(row["ID"].ToString());
            ffc.Name = row["NAME"].ToString();
            ffc.Type = (FormatFieldsTypeEnum)Convert.ToInt16(row["TYPE"].ToString());
            ffc.FormatFieldsCollection = DecodeFormatFieldsXml(row["XML"].ToString());
        }

        /// <summary>
        /// The ID is not sent, so its value comes from the database; the enum type is stored as the
        /// integer from GetHashCode and read back with Convert.ToInt16.
        /// </summary>
        public void InsertFormatFields(FormatFields ffc)
        {
            string query = string.Format("INSERT INTO TBFORMATFIELDS(NAME,XML, TYPE) VALUES({0}NAME,{0}XML, {0}TYPE)", dbProvider.DBParameterPrefix());
            DataBaseParameters dbParams = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dbParams.Add("NAME", (object)ffc.Name);
            dbParams.Add("XML", (object)EncodeFormatFieldsXml(ffc.FormatFieldsCollection));
            dbParams.Add("TYPE", (object)ffc.Type.GetHashCode());
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, dbParams, false);
        }

        /// <summary>
        /// Checks run before the delete, and either one throws a BusinessException and leaves the
        /// row in place.
        /// </summary>
        public void RemoveFormatFields(long id)
        {
            string query = "SELECT COUNT(*) FROM TBNDDJOB WHERE FORMATFIELDSID = {0}ID";
            query = string.Format(query, dbProvider.DBParameterPrefix());
            DataBaseParameters dbParams = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dbParams.Add("ID", (object)id);
            int count = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query, dbParams));
            // Any TBNDDJOB row that has this set in FORMATFIELDSID blocks removal.
            if (count > 0)
                throw new BusinessException("Não é possível excluir a formatação de campos selecionada pois está vinculada a um Job.");

                // Checa as configurações gerais
                if (GeneralSettings.Instance.PrintConfig != null)
                {
                    // The NFe, CTe and MDFe formats in the general print settings are each
                    // compared by Id, and null entries are skipped.
                    if ((GeneralSettings.Instance.PrintConfig.FormatFieldsNFe != null && GeneralSettings.Instance.PrintConfig.FormatFieldsNFe.Id == id) ||
                        (GeneralSettings.Instance.PrintConfig.FormatFieldsCTe != null && GeneralSettings.Instance.PrintConfig.FormatFieldsCTe.Id == id) ||
                        (GeneralSettings.Instance.PrintConfig.FormatFieldsMDFe != null && GeneralSettings.Instance.PrintConfig.FormatFieldsMDFe.Id == id))
                        throw new BusinessException("Não é possível excluir a formatação de campos selecionada pois está vinculada à configuração geral de impressão.");

                }

            query = "DELETE FROM TBFORMATFIELDS WHERE ID = {0}ID";
            query = string.Format(query, dbProvider.DBParameterPrefix());
            // The same parameter collection is reused, so it is cleared first to drop the ID added
            // for the count query.
            dbParams.Clear();
            dbParams.Add("ID", (object)id);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, dbParams, false);
        }

        /// <summary>
        /// Only NAME and XML are rewritten, so a changed Type on the object is not saved here.
        /// </summary>
        public void UpdateFormatFields(FormatFields ffc)
        {
            string query = string.Format("UPDATE TBFORMATFIELDS SET NAME = {0}NAME, XML = {0}XML WHERE ID = {0}ID", dbProvider.DBParameterPrefix());
            DataBaseParameters dbParams = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dbParams.Add("NAME", (object)ffc.Name);
            dbParams.Add("XML", (object)EncodeFormatFieldsXml(ffc.FormatFieldsCollection));
            dbParams.Add("ID", (object)ffc.Id);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, dbParams, false);
        }

        /// <summary>
        /// Name and description go through SecurityElement.Escape, so "A&amp;B" is stored as
        /// "A&amp;amp;B" and comes back as "A&amp;B" through InnerText when decoded. The booleans
        /// are written as "True" or "False", which Convert.ToBoolean reads back.
        /// </summary>
        private string EncodeFormatFieldsXml(IDictionary<string, FormatField> formatFields)
        {
            StringBuilder sbXml = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?><formatFields>");
            foreach (FormatField ff in formatFields.Values)
                sbXml.Append(string.Format("<field><name>{0}</name><description>{1}</description><formatType>{2}</formatType><comma>{3}</comma><separator>{4}</separator></field>",
                    SecurityElement.Escape(ff.Name), SecurityElement.Escape(ff.Description), ff.FormatType, ff.UseComma, ff.UseThousandsSeparator));
            sbXml.Append("</formatFields>");
            return sbXml.ToString();
        }

        /// <summary>
        /// Fields are read by child position, not by element name, so the order name, description,
        /// formatType, comma, separator must match EncodeFormatFieldsXml.
        /// </summary>
        private IDictionary<string, FormatField> DecodeFormatFieldsXml(string xml)
        {
            IDictionary<string, FormatField> formatFields = new Dictionary<string, FormatField>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            foreach (XmlNode node in doc.SelectNodes("/formatFields/field"))
            {
                // The dictionary is keyed by field name, so if two fields share a name the later
                // one replaces the earlier.
                formatFields[node.ChildNodes[0].InnerText] = new FormatField(node.ChildNodes[0].InnerText, node.ChildNodes[1].InnerText, Convert.ToInt32(node.ChildNodes[2].InnerText),
                    Convert.ToBoolean(node.ChildNodes[3].InnerText), Convert.ToBoolean(node.ChildNodes[4].InnerText));
            }
            return formatFields;
        }
    }
}
