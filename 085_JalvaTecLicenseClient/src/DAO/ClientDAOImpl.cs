/*
 * Stores and reads license-client data through a shared named database context: transmission lots,
 * license tokens, the package-configuration parameter row and snapshots of configuration tables.
 * The constructor creates or selects the "LicenseContext" context. Every other method then goes
 * through DataBaseContextManager's static calls, so an instance must be built before any query
 * runs. Writes replace each {0} in the SQL text with the current provider's parameter prefix and
 * bind values by name. Reads pick provider-specific SQL for row limits. Lots are inserted with a
 * status, read back while STATUS is 0 and closed by updating the status and the server reply.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using JalvaTec.License.Core.DAL;
using JalvaTec.License.Util;
using JalvaTec.License.VO;
using JalvaTec.License.VO.Util;

namespace JalvaTec.License.Client.DAO
{
    class ClientDAOImpl : IClientDAO
    {
        public ClientDAOImpl()
        {
            // The context is created once per process from the connection string and provider read
            // from the registry; later instances only make the existing context current again.
            if (!DataBaseContextManager.ExistContext("LicenseContext"))
            {
                var connectionString = Util.Util.RegistryUtil.GetConnectionString();
                var dbProvider = (DBProviders)Util.Util.RegistryUtil.GetProvider();

                DataBaseContextManager.Instance.CreateContext("LicenseContext", connectionString, dbProvider, true);
            }
            else
            {
                DataBaseContextManager.Instance.SetContext("LicenseContext", true);
            }
        }

        public void UpdatePackageConfig(ConfigLicensePackageVO config)
        {
            // Overwrites the single parameters row of TYPE 90 with the serialized config; no row
            // is inserted when it is missing, so the update then changes nothing.
            string query = "UPDATE TBPARAMETERS SET PARAMETERSXML = {0}PARAMETERSXML WHERE TYPE = 90";

            var dbProvider = DataBaseContextManager.GetProvider();
            var parameters = new DataBaseParameters(dbProvider);

            parameters.Add("PARAMETERSXML", Serializer.Serialize(config));

            DataBaseContextManager.ExecuteNonQuery(String.Format(query, dbProvider.DBParameterPrefix()), parameters);
        }

        public void UpdateLicenseTransmission(LicenseTransmissionVO transmission)
        {
            string query = "UPDATE TBLICENSETRANSMISSION SET XMLRETURN = {0}XMLRETURN, STATUS = {0}STATUS WHERE TRANSMISSIONID = {0}TRANSMISSIONID";

            var dbProvider = DataBaseContextManager.GetProvider();
            var parameters = new DataBaseParameters(dbProvider);
            // The compressed server reply and the new status are stored against TRANSMISSIONID,
            // which SaveLotTransmission wrote as the GUID's string form.
            parameters.Add("XMLRETURN", transmission.CrossTalkReturnCompress);
            parameters.Add("STATUS", transmission.Status);
            parameters.Add("TRANSMISSIONID", transmission.TransmissionId.ToString());

            DataBaseContextManager.ExecuteNonQuery(String.Format(query, dbProvider.DBParameterPrefix()), parameters);
        }

        public void UpdateTokenLicense(Guid licenseGuid, String newToken)
        {
            string query = "UPDATE TBLICENSE SET TOKEN = {0}TOKEN, LASTTRANSMISSION = {0}LASTTRANSMISSION WHERE LICENSEGUID = {0}LICENSEGUID";

            var dbProvider = DataBaseContextManager.GetProvider();
            var parameters = new DataBaseParameters(dbProvider);
            // The last-transmission time is stored only in encrypted form, built from the current
            // local time turned into text by UtilExtension.ToDateTimeString.
            string lastTransmissionCrypt = Encryption.Encrypt("ENCRYPTION_KEY_PLACEHOLDER", UtilExtension.ToDateTimeString(DateTime.Now));

            parameters.Add("TOKEN", newToken);
            parameters.Add("LASTTRANSMISSION", lastTransmissionCrypt);
            parameters.Add("LICENSEGUID", licenseGuid.ToString());

            DataBaseContextManager.ExecuteNonQuery(String.Format(query, dbProvider.DBParameterPrefix()), parameters);
        }

        public void SaveLotTransmission(LicenseTransmissionVO transmission)
        {
            string query = @"INSERT INTO TBLICENSETRANSMISSION (TRANSMISSIONID, TRANSMISSIONDATE, XMLSHIPPING, STATUS) VALUES (
                    {0}TRANSMISSIONID, {0}TRANSMISSIONDATE, {0}XMLSHIPPING, {0}STATUS)";

            var dbProvider = DataBaseContextManager.GetProvider();
            var parameters = new DataBaseParameters(dbProvider);
            // The GUID is stored as text so GetLotForTransmission can turn it back with
            // Guid.Parse; XMLSHIPPING holds the already compressed outgoing message.
            parameters.Add("TRANSMISSIONID", transmission.TransmissionId.ToString());
            parameters.Add("TRANSMISSIONDATE", transmission.TransmissionDate);
            parameters.Add("XMLSHIPPING", transmission.CrossTalkEmissionCompress);
            parameters.Add("STATUS", transmission.Status);

            DataBaseContextManager.ExecuteNonQuery(String.Format(query, dbProvider.DBParameterPrefix()), parameters);
        }

        public List<LicenseTransmissionVO> GetLotForTransmission()
        {
            // Returns only rows still at STATUS 0; rows moved to another status by
            // UpdateLicenseTransmission drop out of later reads.
            const string query = "SELECT OID, TRANSMISSIONID, XMLSHIPPING, TRANSMISSIONDATE FROM TBLICENSETRANSMISSION WHERE STATUS = 0";

            var transWS = DataBaseContextManager.ExecuteDataSet(query);

            List<LicenseTransmissionVO> transmissionList = new List<LicenseTransmissionVO>();

            foreach (DataRow row in transWS.Tables[0].Rows)
            {
                var transmission = new LicenseTransmissionVO();
                transmission.Id = Convert.ToInt64(row["OID"]);
                transmission.TransmissionId = Guid.Parse(Convert.ToString(row["TRANSMISSIONID"]));
                transmission.CrossTalkEmissionCompress = Convert.ToString(row["XMLSHIPPING"]);
                // Each stored message is decompressed and deserialized, so one row that fails to
                // parse throws and no list is returned for that call.
                string crossDecompressed = Compression.DeCompress(transmission.CrossTalkEmissionCompress);
                transmission.CrossTalkEmission = Serializer.DeserializeXML<CrossTalkMessage>(crossDecompressed);
                transmission.TransmissionDate = Convert.ToDateTime(Convert.ToString(row["TRANSMISSIONDATE"]));
                // Set directly to 0 because the query selects only rows with that status.
                transmission.Status = 0;
                transmissionList.Add(transmission);
            }

            return transmissionList;
        }

        public String GetLastLicense()
        {
            // Returns LICENSEXML from the row with the highest LICENSEID that has a token, using
            // each provider's own row-limit syntax, or null when the scalar call yields null.
            string query = string.Empty;
            // A provider other than the four listed leaves the query empty.
            switch (DataBaseContextManager.GetProvider().DBProvider())
            {
                case DBProviders.SqlServer:
                    query = "SELECT TOP 1 LICENSEXML FROM TBLICENSE WHERE TOKEN IS NOT NULL ORDER BY LICENSEID DESC";
                    break;
                case DBProviders.Oracle:
                    query = "SELECT LICENSEXML FROM (SELECT LICENSEXML FROM TBLICENSE WHERE TOKEN IS NOT NULL ORDER BY LICENSEID DESC) WHERE ROWNUM <= 1";
                    break;
                case DBProviders.INFORMIX:
                    query = "SELECT FIRST 1 LICENSEXML FROM TBLICENSE WHERE TOKEN IS NOT NULL ORDER BY LICENSEID DESC";
                    break;
                case DBProviders.MySql:
                    query = "SELECT LICENSEXML FROM TBLICENSE WHERE TOKEN IS NOT NULL ORDER BY LICENSEID DESC LIMIT 1";
                    break;
            }

            var serverData = DataBaseContextManager.ExecuteScalar(query);
            if (serverData != null)
            {
                return serverData.ToString();
            }
            return null;
        }

        public String GetLastToken()
        {
            // Uses the same newest-row selection as GetLastLicense but returns the TOKEN column.
            string query = string.Empty;
            switch (DataBaseContextManager.GetProvider().DBProvider())
            {
                case DBProviders.SqlServer:
                    query = "SELECT TOP 1 TOKEN FROM TBLICENSE WHERE TOKEN IS NOT NULL ORDER BY LICENSEID DESC";
                    break;
                case DBProviders.Oracle:
                    query = "SELECT TOKEN FROM (SELECT TOKEN FROM TBLICENSE WHERE TOKEN IS NOT NULL ORDER BY LICENSEID DESC) WHERE ROWNUM <= 1";
                    break;
                case DBProviders.INFORMIX:
                    query = "SELECT FIRST 1 TOKEN FROM TBLICENSE WHERE TOKEN IS NOT NULL ORDER BY LICENSEID DESC";
                    break;
                case DBProviders.MySql:
                    query = "SELECT TOKEN FROM TBLICENSE WHERE TOKEN IS NOT NULL ORDER BY LICENSEID DESC LIMIT 1";
                    break;
            }

            var serverData = DataBaseContextManager.ExecuteScalar(query);
            if (serverData != null)
            {
                return serverData.ToString();
            }
            return null;
        }

        public string GetDatabaseInformation()
        {
            // Reads the server's version text with each provider's own version query.
            string query = string.Empty;
            switch (DataBaseContextManager.GetProvider().DBProvider())
            {
                case DBProviders.SqlServer:
                    query = "SELECT @@VERSION VERSION";
                    break;
                case DBProviders.Oracle:
                    query = "SELECT BANNER VERSION FROM V$VERSION WHERE ROWNUM = 1";
                    break;
                case DBProviders.INFORMIX:
                    query = "select first 1 dbinfo('version', 'full') from systables";
                    break;
                case DBProviders.MySql:
                    query = "SELECT VERSION() VERSION";
                    break;
            }

            var serverData = DataBaseContextManager.ExecuteScalar(query);
            if (serverData != null)
            {
                return serverData.ToString();
            }
            return null;
        }

        public ConfigLicensePackageVO GetDataPackageConfig()
        {
            string query = String.Empty;
            switch (DataBaseContextManager.GetProvider().DBProvider())
            {
                case DBProviders.SqlServer:
                    query = "SELECT TOP 1 PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = 90";
                    break;
                case DBProviders.Oracle:
                    query = "SELECT * FROM (SELECT PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = 90) WHERE ROWNUM = 1";
                    break;
                case DBProviders.INFORMIX:
                    query = "SELECT FIRST 1 PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = 90";
                    break;
                case DBProviders.MySql:
                    query = "SELECT PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = 90 LIMIT 1";
                    break;
            }

            var configXml = DataBaseContextManager.ExecuteScalar(query);
            // A missing or blank parameter row yields a config with Enable false, so the caller
            // treats the package upload as switched off.
            if (configXml == null || String.IsNullOrWhiteSpace(configXml.ToString()))
            {
                return new ConfigLicensePackageVO()
                {
                    Enable = false
                };
            }

            return Serializer.DeserializeXML<ConfigLicensePackageVO>(configXml.ToString());
        }

        public byte[] GetConfiguration(List<TableConfigVO> tables)
        {
            // Each table that exists is read and compressed on its own. The list of compressed
            // tables is then serialized and compressed again into the single returned array. Names
            // rejected by TableExists are skipped without error. An empty table list still
            // produces a compressed empty list.
            List<byte[]> tableBytes = new List<byte[]>();

            foreach (var tbl in tables)
            {
                if (TableExists(tbl.Name))
                {
                    string query = String.Empty;
                    switch (DataBaseContextManager.GetProvider().DBProvider())
                    {
                        case DBProviders.SqlServer:
                            query = "SELECT TOP 30000 * FROM " + tbl.Name + " WITH(NOLOCK)";
                            break;
                        case DBProviders.Oracle:
                            query = "SELECT * FROM " + tbl.Name + " WHERE ROWNUM <= 30000";
                            break;
                        case DBProviders.INFORMIX:
                            query = "SELECT FIRST 30000 * FROM " + tbl.Name;
                            break;
                        case DBProviders.MySql:
                            query = "SELECT * FROM " + tbl.Name + " LIMIT 30000";
                            break;
                    }

                    DataSet dsTable = DataBaseContextManager.ExecuteDataSet(query);
                    // The data set carries the table's name, and its first table is renamed
                    // "Registro", so every compressed table has the same inner table name.
                    dsTable.DataSetName = tbl.Name;
                    dsTable.Tables[0].TableName = "Registro";
                    tableBytes.Add(Compression.CompressDataSet(dsTable));
                    // A full collection after each table frees that data set before the next,
                    // possibly large, read.
                    GC.Collect();
                }
            }

            return Compression.Compress(tableBytes.Serialize());
        }

        public bool TableExists(string tableName)
        {
            string query = String.Empty;

            // The name is upper-cased and must consist only of A-Z, 0-9 and _ . $ #. For example,
            // "item_cfg" becomes "ITEM_CFG" and passes, while "ITEM CFG" contains a space and
            // returns false without any query.
            tableName = tableName.ToUpper();

            if (!Regex.IsMatch(tableName, @"^[A-Z0-9_.$#]+$"))
            {
                return false;
            }

            switch (DataBaseContextManager.GetProvider().DBProvider())
            {
                case DBProviders.SqlServer:
                    query = "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE UPPER(TABLE_NAME) = UPPER('" + tableName + "')";
                    break;
                case DBProviders.Oracle:
                    // The Oracle check reads USER_TABLES, so it only sees tables owned by the
                    // connected user.
                    query = "SELECT COUNT(*) FROM USER_TABLES WHERE UPPER(TABLE_NAME) = '" + tableName + "'";
                    break;
                case DBProviders.INFORMIX:
                    query = "SELECT COUNT(*) FROM SYSTABLES WHERE UPPER(TABNAME) = UPPER('" + tableName + "')";
                    break;
                case DBProviders.MySql:
                    query = "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = DATABASE() AND UPPER(TABLE_NAME) = UPPER('" + tableName + "')";
                    break;
            }

            DataSet ds = DataBaseContextManager.ExecuteDataSet(query);

            int rows;
            // A COUNT query returns one row; the table exists when that count parses and is above
            // zero, and any other outcome gives false.
            if (ds != null && ds.Tables.Count > 0 && int.TryParse(ds.Tables[0].Rows[0][0].ToString(), out rows))
            {
                return (rows > 0);
            }

            return false;
        }
    }
}
