/*
 * Implements license data access against SQL Server, Oracle, Informix or MySQL through
 * DataBaseContextManager. Parameterised statements are written once with a {0} placeholder, which
 * string.Format replaces with the provider's parameter prefix, and values are bound as named
 * DataBaseParameters. Statements that need provider-specific date functions or row limits are
 * chosen by a switch on the provider. Licenses live in TBLICENSE keyed by LICENSEGUID, and CNPJ
 * grace-time entries live in TBLICENSECNPJCONTROL. Proxy settings come from TBPROXY or from type-8
 * rows in TBPARAMETERS.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.License.Core.DAL;
using JalvaTec.License.Util;
using JalvaTec.License.VO;
using JalvaTec.License.VO.Enum;

namespace JalvaTec.License.SupportComponent.DAO
{
    internal class LicenseDAOImpl : ILicenseDAO
    {
        /// <summary>
        /// The switch only changes the current-date function for LASTUPDATE (GETDATE, SYSDATE,
        /// TODAY or NOW); LASTSTATISTICID always gets the same literal. TOKEN is not in the column
        /// list, and GetLastTransmission and FindLastXmlLicense see a row only once its TOKEN is
        /// not null, as UpdateLicenseToken sets it. Returns true whenever the insert does not
        /// throw.
        /// </summary>
        public bool SaveLicenseXml(string licenseXml, Guid licenseGuid, string lastTransmission)
        {
            string strSql = string.Empty;
            var provider = DataBaseContextManager.GetProvider();
            switch (provider.DBProvider())
            {
                case DBProviders.SqlServer:
                    strSql = @"INSERT INTO TBLICENSE (LICENSEXML, LASTUPDATE, LASTSTATISTICID, LASTTRANSMISSION, LICENSEGUID)
                        VALUES ({0}LICENSEXML, GETDATE(), 'AQ==', {0}LASTTRANSMISSION, {0}LICENSEGUID)";
                    break;
                case DBProviders.Oracle:
                    strSql = @"INSERT INTO TBLICENSE (LICENSEXML, LASTUPDATE, LASTSTATISTICID, LASTTRANSMISSION, LICENSEGUID)
                        VALUES ({0}LICENSEXML, SYSDATE, 'AQ==', {0}LASTTRANSMISSION, {0}LICENSEGUID)";
                    break;
                case DBProviders.INFORMIX:
                    strSql = @"INSERT INTO TBLICENSE (LICENSEXML, LASTUPDATE, LASTSTATISTICID, LASTTRANSMISSION, LICENSEGUID)
                        VALUES ({0}LICENSEXML, TODAY, 'AQ==', {0}LASTTRANSMISSION, {0}LICENSEGUID)";
                    break;
                case DBProviders.MySql:
                    strSql = @"INSERT INTO TBLICENSE (LICENSEXML, LASTUPDATE, LASTSTATISTICID, LASTTRANSMISSION, LICENSEGUID)
                        VALUES ({0}LICENSEXML, NOW(), 'AQ==', {0}LASTTRANSMISSION, {0}LICENSEGUID)";
                    break;
            }

            var dataBaseParameters = new DataBaseParameters(provider);
            dataBaseParameters.Add("LICENSEXML", licenseXml);
            dataBaseParameters.Add("LASTTRANSMISSION", lastTransmission);
            dataBaseParameters.Add("LICENSEGUID", licenseGuid.ToString());

            // Example: if the prefix is @, the placeholders become @LICENSEXML, @LASTTRANSMISSION
            // and @LICENSEGUID, matching the names added above.
            strSql = string.Format(strSql, provider.DBParameterPrefix());
            DataBaseContextManager.ExecuteNonQuery(strSql, dataBaseParameters, 0);
            return true;
        }

        /// <summary>
        /// Returns true whenever the update does not throw, whether or not any row matched the
        /// GUID.
        /// </summary>
        public bool UpdateLicenseToken(Guid licenseGuid, string licenseToken)
        {
            const string strSql = @"UPDATE TBLICENSE SET TOKEN = {0}TOKEN WHERE LICENSEGUID = {0}LICENSEGUID";

            var provider = DataBaseContextManager.GetProvider();
            var dataBaseParameters = new DataBaseParameters(provider);
            // A null token is written as an empty string, not as a database null.
            dataBaseParameters.Add("TOKEN", licenseToken ?? string.Empty);
            dataBaseParameters.Add("LICENSEGUID", licenseGuid.ToString());

            DataBaseContextManager.ExecuteNonQuery(string.Format(strSql, provider.DBParameterPrefix()), dataBaseParameters, 0);
            return true;
        }

        /// <summary>
        /// Returns the GUID and token of the first matching row, each null when its column is null.
        /// When no row matches it returns a default pair whose key and value are both null.
        /// </summary>
        public KeyValuePair<string, string> ExistLicense(Guid licenseGuid)
        {
            var strSql = @"SELECT LICENSEGUID, TOKEN FROM TBLICENSE WHERE LICENSEGUID = '" + licenseGuid.ToString() + "'";
            var rows = DataBaseContextManager.ExecuteDataSet(strSql, 0);

            // The loop body returns on its first pass, so only the first row is ever read.
            foreach (DataRow row in rows.Tables[0].Rows)
            {
                return new KeyValuePair<string,string>(row.IsRowNull("LICENSEGUID") ? null : row["LICENSEGUID"].ToString(),
                    row.IsRowNull("TOKEN") ? null : row["TOKEN"].ToString());
            }

            return new KeyValuePair<string, string>();
        }

        /// <summary>
        /// Inserts a new row on every call without checking for an existing one. GetAllCnpjControl
        /// decrypts this CNPJ column when reading, so the stored value is the encrypted form.
        /// </summary>
        public void InsertCNPJGraceTime(string encryptCnpj, DateTime date)
        {
            var strSql = @"INSERT INTO TBLICENSECNPJCONTROL (CNPJ, EMISSIONDATE) VALUES ({0}CNPJ, {0}EMISSIONDATE)";
            var provider = DataBaseContextManager.GetProvider();
            var dataBaseParameters = new DataBaseParameters(provider);
            dataBaseParameters.Add("CNPJ", encryptCnpj);
            dataBaseParameters.Add("EMISSIONDATE", date);

            var command = string.Format(strSql, provider.DBParameterPrefix());
            DataBaseContextManager.ExecuteNonQuery(command, dataBaseParameters, 0);
        }

        /// <summary>
        /// Looks up the emission date recorded for an encrypted CNPJ; DateTime.MinValue means no
        /// row was found.
        /// </summary>
        public DateTime GetGraceTime(string encrypt)
        {
            var strSql = @"SELECT EMISSIONDATE FROM TBLICENSECNPJCONTROL WHERE CNPJ = {0}CNPJ";
            var provider = DataBaseContextManager.GetProvider();
            var dataBaseParameters = new DataBaseParameters(provider);
            dataBaseParameters.Add("CNPJ", encrypt);

            var command = string.Format(strSql, provider.DBParameterPrefix());
            var result = DataBaseContextManager.ExecuteScalar(command, dataBaseParameters, 0);
            // A non-null scalar is converted through its string form and read back with
            // DateTime.Parse.
            return result != null ? DateTime.Parse(result.ToString()) : DateTime.MinValue;
        }

        /// <summary>
        /// Deletes every TBLICENSE row whose LICENSEGUID equals the license's id.
        /// </summary>
        public void RemoveObsoleteLicense(LicenseVO license)
        {
            const string strSql = @"DELETE FROM TBLICENSE WHERE LICENSEGUID = {0}LICENSEGUID";

            var provider     = DataBaseContextManager.GetProvider();
            var dataBaseParameters = new DataBaseParameters(provider);
            dataBaseParameters.Add("LICENSEGUID", license.LicenseId.ToString());
            var command      = string.Format(strSql, provider.DBParameterPrefix());

            DataBaseContextManager.ExecuteNonQuery(command, dataBaseParameters, 0);
        }

        /// <summary>
        /// Only rows that already have a token are considered. A license that was saved but never
        /// given a token gives null, and so does an unknown GUID.
        /// </summary>
        public string GetLastTransmission(Guid licenseId)
        {
            var strSql = @"SELECT LASTTRANSMISSION FROM TBLICENSE WHERE LICENSEGUID = {0}LICENSEID AND TOKEN IS NOT NULL";
            var provider = DataBaseContextManager.GetProvider();
            var dataBaseParameters = new DataBaseParameters(provider);
            dataBaseParameters.Add("LICENSEID", licenseId.ToString());

            var command = string.Format(strSql, provider.DBParameterPrefix());
           
            var result    = DataBaseContextManager.ExecuteScalar(command, dataBaseParameters, 0);
            return        result != null ? result.ToString() : null;
        }

        /// <summary>
        /// Decrypts each non-null CNPJ with the literal key and returns the results in query order.
        /// Null rows are skipped and duplicates are kept.
        /// </summary>
        public List<String> GetAllCnpjControl()
        {
            var sql = @"SELECT CNPJ FROM TBLICENSECNPJCONTROL";
            var rows = DataBaseContextManager.ExecuteDataSet(sql, 0);

            var returnList = new List<string>();
            foreach (DataRow row in rows.Tables[0].Rows)
            {
                if (!row.IsRowNull("CNPJ"))
                {
                    var cnpj = Encryption.Decrypt(@"ENCRYPTION_KEY_PLACEHOLDER", row["CNPJ"].ToString());
                    returnList.Add(cnpj);
                }
            }

            return returnList;
        }

        /// <summary>
        /// Picks the newest tokenised license by highest LICENSEID, using each provider's row-limit
        /// syntax (TOP, ROWNUM, FIRST, LIMIT). Returns null when no row has a token.
        /// </summary>
        public string FindLastXmlLicense()
        {
            var strSql = string.Empty;

            switch (DataBaseContextManager.GetProvider().DBProvider())
            {
                case DBProviders.SqlServer:
                    strSql = @"SELECT TOP 1 LICENSEXML FROM TBLICENSE WHERE TOKEN IS NOT NULL ORDER BY LICENSEID DESC";
                    break;
                case DBProviders.Oracle:
                    // Oracle assigns ROWNUM before ORDER BY in the same query, so the sort has to
                    // happen in the subquery.
                    strSql = @"SELECT LICENSEXML FROM (SELECT LICENSEXML FROM TBLICENSE WHERE TOKEN IS NOT NULL ORDER BY LICENSEID DESC) WHERE ROWNUM <= 1";
                    break;
                case DBProviders.INFORMIX:
                    strSql = @"SELECT FIRST 1 LICENSEXML FROM TBLICENSE WHERE TOKEN IS NOT NULL ORDER BY LICENSEID DESC";
                    break;
                case DBProviders.MySql:
                    strSql = @"SELECT LICENSEXML FROM TBLICENSE WHERE TOKEN IS NOT NULL ORDER BY LICENSEID DESC LIMIT 1";
                    break;
            }

            var result = DataBaseContextManager.ExecuteScalar(strSql, 0);
            return result != null ? result.ToString() : null;

        }

        /// <summary>
        /// NFSe and NFSe de Entrada read TBPROXY; every other product reads the first type-8 parameter XML.
        /// NFCe parses that XML in its own format, and all others return null when it is missing or
        /// reports no proxy use.
        /// </summary>
        public ConnectorProxy GetConnectorProxy(ProductCode product)
        {
            if (product == ProductCode.NFSe || product == ProductCode.NFSeEntrada)
            {
                return GetNFSeProxy();
            }

            // None of the four queries has an ORDER BY, so when several type-8 rows exist, which
            // one comes back is up to the database.
            var strSql = string.Empty;
            switch (DataBaseContextManager.GetProvider().DBProvider())
            {
                case DBProviders.SqlServer:
                    strSql = @"SELECT TOP 1 PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = 8";
                    break;
                case DBProviders.Oracle:
                    strSql = @"SELECT * FROM (SELECT PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = 8) WHERE ROWNUM = 1";
                    break;
                case DBProviders.INFORMIX:
                    strSql = @"SELECT FIRST 1 PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = 8";
                    break;
                case DBProviders.MySql:
                    strSql = @"SELECT PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = 8 LIMIT 1";
                    break;
            }

            // Convert.ToString turns a null scalar into an empty string, which both proxy paths
            // treat as having no proxy.
            var proxyStr = Convert.ToString(DataBaseContextManager.ExecuteScalar(strSql, 0));

            if (product == ProductCode.NFCe)
            {
                return GetNFCeProxy(proxyStr);
            }

            // This is a case-sensitive substring test on the raw XML for the element spelled with
            // a capital U. GetNFCeProxy tests for a lowercase u instead.
            if (string.IsNullOrEmpty(proxyStr) || proxyStr.Contains("<UsesProxyServer>False"))
            {
                return null;
            }

            return Serializer.DeserializeXML<ConnectorProxy>(proxyStr);
        }

        /// <summary>
        /// Deserializes the NFCe-shaped XML and copies its Fields into a ConnectorProxy, so every
        /// product path returns the same type.
        /// </summary>
        private ConnectorProxy GetNFCeProxy(string proxyStr)
        {
            if (string.IsNullOrEmpty(proxyStr) || proxyStr.Contains("<usesProxyServer>False"))
            {
                return null;
            }

            var nfcEproxy = Serializer.DeserializeXML<ConnectorProxyNFCe>(proxyStr);
            return new ConnectorProxy
            {
                Address = nfcEproxy.Fields.Adress,
                Domain = nfcEproxy.Fields.Domain,
                Password = nfcEproxy.Fields.Password,
                Port = nfcEproxy.Fields.Port,
                UserName = nfcEproxy.Fields.UserName,
                UsesProxyServer = nfcEproxy.Fields.UsesProxyServer,
                UsesProxyAutentication = nfcEproxy.Fields.UsesProxyAutentication
            };
        }

        /// <summary>
        /// Reads only the first TBPROXY row, and an empty table gives null. Missing flags default
        /// to "0" and missing text fields stay null. Unlike the XML path, a row whose flag says no
        /// proxy still produces an object.
        /// </summary>
        private ConnectorProxy GetNFSeProxy()
        {
            string sql = @"SELECT ADDRESS, PORT, USERNAME, PASSWORD, DOMAIN, USESPROXYSERVER, USESPROXYAUTENTICATION FROM TBPROXY";

            var rows = DataBaseContextManager.ExecuteDataSet(sql, 0);

            foreach (DataRow row in rows.Tables[0].Rows)
            {
                return new ConnectorProxy
                {
                    Address = row.IsRowNull("ADDRESS") ? null : row["ADDRESS"].ToString(),
                    Port = row.IsRowNull("PORT") ? null : row["PORT"].ToString(),
                    UserName = row.IsRowNull("USERNAME") ? null : row["USERNAME"].ToString(),
                    Password = row.IsRowNull("PASSWORD") ? null : row["PASSWORD"].ToString(),
                    Domain = row.IsRowNull("DOMAIN") ? null : row["DOMAIN"].ToString(),
                    UsesProxyServer = row.IsRowNull("USESPROXYSERVER") ? "0" : row["USESPROXYSERVER"].ToString(),
                    UsesProxyAutentication = row.IsRowNull("USESPROXYAUTENTICATION") ? "0" : row["USESPROXYAUTENTICATION"].ToString()
                };
            }

            return null;
        }
    }
}
