/*
 * Stores and loads DFe instance records in the TBDFEINSTANCE table, using the inherited
 * connection, transaction and provider, and maps each row to a DFeInstanceVO. Insert and update
 * send parameters with the provider's prefix. Removal and the id and control-id lookups put
 * numeric values straight into the SQL text, and the service-name lookup escapes single quotes.
 * Every read goes through FillDFeInstance, which rebuilds the instance's nested config object from
 * the CONFIGXML column; every write serializes that object with EncodeDFeInstanceConfigXml.
 * Control ids are handed out at insert time as the current maximum plus one.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.Services.DAO;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;

namespace JalvaTec.eForms.Services.DAO.Core
{
    public class AbstractDFeInstanceDAOImpl : AbstractDAOImpl, IDFeInstanceDAO
    {
        public void AddDFeInstance(DFeInstanceVO instance)
        {
            // Each {0} becomes the provider's parameter prefix, so with a prefix of "@" the first
            // value placeholder becomes @NAME.
            string sql = "INSERT INTO TBDFEINSTANCE (NAME, SERVICENAME, REGISTERED, CONTROLID, CONFIGXML) VALUES ({0}NAME, {0}SERVICENAME, {0}REGISTERED, {0}CONTROLID, {0}CONFIGXML)";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters param = new DataBaseParameters(DatabaseContext.Instance.Provider);
            param.Add("NAME", instance.Name);
            param.Add("SERVICENAME", instance.ServiceName);
            // Registered is stored as 1 or 0, and FillDFeInstance reads it back with
            // Convert.ToBoolean.
            param.Add("REGISTERED", instance.Registered ? 1 : 0);
            // The control id is computed inside the same transaction and written onto the instance
            // before the insert, so the caller sees the value that was stored.
            instance.ControlId = GetNextControlId();
            param.Add("CONTROLID", instance.ControlId);

            param.Add("CONFIGXML", EncodeDFeInstanceConfigXml(instance.InstanceConfigXml));

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, param, false);

            // The generated Id is read back through the provider, on the same connection and
            // transaction, and set on the caller's object.
            instance.Id = dbProvider.GetIdentity("TBDFEINSTANCE", dbConnection, dbTransaction);
        }

        /// <summary>
        /// Returns MAX(CONTROLID) + 1, so a current maximum of 7 gives 8. An empty table makes MAX
        /// return NULL, which arrives as DBNull and gives 1.
        /// </summary>
        public long GetNextControlId()
        {
            string sqlMaxControlId = "SELECT MAX(CONTROLID) FROM TBDFEINSTANCE";
            object obj = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlMaxControlId);
            if (obj == null || obj == DBNull.Value)
                return 1;
            return Convert.ToInt64(obj) + 1;
        }

        public void UpdateDFeInstance(DFeInstanceVO instance)
        {
            // CONTROLID is not in the SET list, so the id assigned at insert stays unchanged.
            string sql = "UPDATE TBDFEINSTANCE SET NAME = {0}NAME, SERVICENAME = {0}SERVICENAME, REGISTERED = {0}REGISTERED, CONFIGXML = {0}CONFIGXML WHERE ID = {0}ID";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters param = new DataBaseParameters(DatabaseContext.Instance.Provider);
            param.Add("NAME", instance.Name);
            param.Add("SERVICENAME", instance.ServiceName);
            param.Add("REGISTERED", instance.Registered ? 1 : 0);
            param.Add("CONFIGXML", EncodeDFeInstanceConfigXml(instance.InstanceConfigXml));
            param.Add("ID", instance.Id);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, param, false);
        }

        public void RemoveDFeInstance(long id)
        {
            // The id is a long, so its text is appended to the SQL directly.
            string sql = "DELETE FROM TBDFEINSTANCE WHERE ID = " + id;

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        public List<DFeInstanceVO> FindAllDFeInstances()
        {
            string sql = "SELECT ID, NAME, REGISTERED, SERVICENAME, CONTROLID, CONFIGXML FROM TBDFEINSTANCE";

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
            List<DFeInstanceVO> instanceList = new List<DFeInstanceVO>();

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                DFeInstanceVO instance = new DFeInstanceVO();
                FillDFeInstance(dr, instance);
                instanceList.Add(instance);
            }

            return instanceList;
        }

        public DFeInstanceVO FindDFeInstanceByControlId(long controlId)
        {
            string sql = "SELECT ID, NAME, REGISTERED, SERVICENAME, CONTROLID, CONFIGXML FROM TBDFEINSTANCE WHERE CONTROLID = " + controlId;

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            // Returns null when nothing matches; if several rows match, only the first one is
            // mapped.
            if (ds.Tables[0].Rows.Count < 1)
                return null;

            DFeInstanceVO instance = new DFeInstanceVO();
            FillDFeInstance(ds.Tables[0].Rows[0], instance);

            return instance;
        }

        public DFeInstanceVO FindDFeInstanceByServiceName(string serviceName)
        {
            // A null service name is searched as an empty string, and each single quote is
            // doubled, so a'b becomes the literal 'a''b'.
            string sql = "SELECT ID, NAME, REGISTERED, SERVICENAME, CONTROLID, CONFIGXML FROM TBDFEINSTANCE WHERE SERVICENAME = '" + (serviceName ?? string.Empty).Replace("'", "''") + "'";

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            if (ds.Tables[0].Rows.Count < 1)
                return null;

            DFeInstanceVO instance = new DFeInstanceVO();
            FillDFeInstance(ds.Tables[0].Rows[0], instance);

            return instance;
        }

        public DFeInstanceVO FindDFeInstanceById(long id)
        {
            string sql = "SELECT ID, NAME, REGISTERED, SERVICENAME, CONTROLID, CONFIGXML FROM TBDFEINSTANCE WHERE ID = " + id;

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            if (ds.Tables[0].Rows.Count < 1)
                return null;

            DFeInstanceVO instance = new DFeInstanceVO();
            FillDFeInstance(ds.Tables[0].Rows[0], instance);

            return instance;
        }

        /// <summary>
        /// Reads the columns by name. The config object already on the instance is filled in place,
        /// and it keeps its existing values when CONFIGXML is NULL.
        /// </summary>
        private void FillDFeInstance(DataRow dr, DFeInstanceVO instance)
        {
            instance.Id = Convert.ToInt64(dr["ID"]);
            instance.Name = Convert.ToString(dr["NAME"]);
            instance.Registered = Convert.ToBoolean(dr["REGISTERED"]);
            instance.ServiceName = Convert.ToString(dr["SERVICENAME"]);
            instance.ControlId = Convert.ToInt64(dr["CONTROLID"]);
            if (!dr.IsNull("CONFIGXML"))
                DecodeDFeInstanceConfigXml(Convert.ToString(dr["CONFIGXML"]), instance.InstanceConfigXml);
        }

        public int GetTotalDFeInstances()
        {
            string sql = "SELECT COUNT(ID) FROM TBDFEINSTANCE";
            object obj = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql);
            int totalInstances = 0;
            // Gives 0 when the scalar is null or its text does not parse as an int.
            int.TryParse(obj == null ? string.Empty : obj.ToString(), out totalInstances);
            return totalInstances;
        }

        /// <summary>
        /// Builds indented XML with a dfeInstanceConfig root, a fields element inside it, and one
        /// child element per setting.
        /// </summary>
        private string EncodeDFeInstanceConfigXml(DFeInstanceVO.XmlDFeInstanceConfigVO config)
        {
            StringWriter sw = new StringWriter();

            XmlTextWriter xmlDoc = new XmlTextWriter(sw);

            xmlDoc.Formatting = Formatting.Indented;
            xmlDoc.WriteStartElement("dfeInstanceConfig");

            xmlDoc.WriteStartElement("fields");
            // A negative interval is stored as 1; zero and positive values are kept.
            xmlDoc.WriteElementString("dFeConsultInterval", config.DFeConsultInterval < 0 ? "1" : config.DFeConsultInterval.ToString());
            xmlDoc.WriteElementString("dFeUseRecap", config.DFeUseRecap.ToString());
            // Anything not greater than zero, null included, is written as an empty element, which
            // the decoder reads back as null.
            xmlDoc.WriteElementString("DFeWaitingTimeAttempts", config.DFeWaitingTimeAttempts > 0 ? config.DFeWaitingTimeAttempts.ToString() : "");

            xmlDoc.WriteEndElement();
            xmlDoc.WriteEndElement();
            // Closing the writer flushes it, so the StringWriter holds the complete document
            // before ToString.
            xmlDoc.Close();

            return sw.ToString();
        }

        private void DecodeDFeInstanceConfigXml(string xml, DFeInstanceVO.XmlDFeInstanceConfigVO config)
        {
            XmlManipulation parser = new XmlManipulation();
            string dFeConsultInterval = parser.TagSeek(xml, "dFeConsultInterval");
            // A missing or blank value falls back to 1, the same default the encoder uses for
            // negatives. For example, -5 is saved as 1 and loaded as 1.
            config.DFeConsultInterval = string.IsNullOrWhiteSpace(dFeConsultInterval) ? 1 : Convert.ToInt32(dFeConsultInterval);

            string dFeUseRecap = parser.TagSeek(xml, "dFeUseRecap");
            // A missing value means false; otherwise the "True" or "False" text written by
            // bool.ToString is parsed.
            config.DFeUseRecap = !string.IsNullOrWhiteSpace(dFeUseRecap) && Convert.ToBoolean(dFeUseRecap);

            // The tag name starts with a capital D, unlike the other two, and must match the
            // encoder exactly or the value always comes back null.
            string dFeWaitingTimeAttempts = parser.TagSeek(xml, "DFeWaitingTimeAttempts");
            config.DFeWaitingTimeAttempts = string.IsNullOrWhiteSpace(dFeWaitingTimeAttempts) ? (int?)null : Convert.ToInt32(dFeWaitingTimeAttempts);
        }
    }
}
