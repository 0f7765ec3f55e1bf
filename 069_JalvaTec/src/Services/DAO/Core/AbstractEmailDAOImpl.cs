/*
 * Reads and writes e-mail accounts, e-mail servers and body/subject templates through the
 * inherited dbProvider, dbConnection and dbTransaction, turning rows into value objects and back.
 * Each write builds a parameter list, formats its SQL with the provider's parameter prefix and
 * runs it through DataBaseHelper on the shared connection and transaction. Account secrets are
 * encrypted with Cryptography.DefaultKey on write and decrypted on read, and template bodies are
 * compressed as Unicode text on write and decompressed on read. Loading an account also loads its
 * server and template, and loading a server loads its two default templates, so one lookup can run
 * several queries. The Delete methods check no references themselves; the Check...ForDelete
 * methods throw BusinessException when references remain.
 */
namespace JalvaTec.Services.DAO.Core
{
    using JalvaTec.Security;
    using JalvaTec.Core.DAL;
    using JalvaTec.Core.DAO;
    using JalvaTec.eForms.VO.Util;
    using JalvaTec.Util;
    using JalvaTec.Services.Business.Email;
    using System;
    using System.Data;
    using System.Text;
    using Oblato.Parser;
    using JalvaTec.eForms.VO;

    /// <summary>
    /// Classe de implementação de comunicação com o repositório de dados  do motor.
    /// </summary>
    public class AbstractEmailDAOImpl : AbstractDAOImpl, IEmailDAO
    {
        /// <summary>
        /// Insere um emails.
        /// </summary>
        /// <param name="account"> EmailAccount </param>
        public void InsertEmailAccount(EmailAccountVO account)
        {
            // Each parameter name must match a placeholder of the same name in the SQL below,
            // which reads it after the provider prefix. Renaming one side without the other breaks
            // the command.
            DataBaseParameters dbParams = new DataBaseParameters();
            
            dbParams.Add(dbProvider.CreateParameter("EMAIL", account.Email, ParameterDirection.Input, DbType.String));
            dbParams.Add(dbProvider.CreateParameter("DISPLAYNAME", account.DisplayName, ParameterDirection.Input, DbType.String));
            // account.Server must be set, because its Id is read directly.
            dbParams.Add(dbProvider.CreateParameter("SERVERID", account.Server.Id, ParameterDirection.Input, DbType.Int32));
            dbParams.Add(dbProvider.CreateParameter("DOMAIN", account.Domain, ParameterDirection.Input, DbType.String));
            dbParams.Add(dbProvider.CreateParameter("USERNAME", account.User, ParameterDirection.Input, DbType.String));
            // Password, tenant id, client id and client secret are always encrypted, even when
            // empty. BuildEmailAccountVO decrypts a stored value only when it is non-empty and
            // otherwise returns String.Empty.
            dbParams.Add(dbProvider.CreateParameter("PASSWORD", Cryptography.Encrypt(Cryptography.DefaultKey, account.Password), ParameterDirection.Input, DbType.String));
            dbParams.Add(dbProvider.CreateParameter("TENANTID", Cryptography.Encrypt(Cryptography.DefaultKey, account.TenantID), ParameterDirection.Input, DbType.String));
            dbParams.Add(dbProvider.CreateParameter("CLIENTID", Cryptography.Encrypt(Cryptography.DefaultKey, account.ClientID), ParameterDirection.Input, DbType.String));
            dbParams.Add(dbProvider.CreateParameter("CLIENTSECRET", Cryptography.Encrypt(Cryptography.DefaultKey, account.ClientSecret), ParameterDirection.Input, DbType.String));
            // BuildEmailAccountVO turns this serialized text back into an EmailAccountConfigXml
            // when the column is not NULL.
            dbParams.Add(dbProvider.CreateParameter("CONFIGXML", CoreUtil.SerializeWithoutXmlReader(account.ConfigXml), ParameterDirection.Input, DbType.String));

            // A null or empty credential is stored as database NULL instead of being encrypted,
            // and BuildEmailAccountVO reads NULL back as String.Empty.
            if (string.IsNullOrEmpty(account.GmailCredentials))
                dbParams.Add(dbProvider.CreateParameter("GMAILCREDENTIALS", null, ParameterDirection.Input, DbType.String));
            else
                dbParams.Add(dbProvider.CreateParameter("GMAILCREDENTIALS", Cryptography.Encrypt(Cryptography.DefaultKey, account.GmailCredentials), ParameterDirection.Input, DbType.String));

            // The token follows the same rule: empty becomes NULL, anything else is encrypted.
            if (string.IsNullOrEmpty(account.GmailToken))
                dbParams.Add(dbProvider.CreateParameter("GMAILTOKEN", null, ParameterDirection.Input, DbType.String));
            else
                dbParams.Add(dbProvider.CreateParameter("GMAILTOKEN", Cryptography.Encrypt(Cryptography.DefaultKey, account.GmailToken), ParameterDirection.Input, DbType.String));

            // BODYSUBJECTID is not a parameter. The template Id is written into the SQL as a
            // number, or as the keyword NULL when no template is set. With prefix "@" and template
            // Id 7, the values read "...,@CLIENTSECRET,7, @CONFIGXML,...". Column names such as
            // DOMAIN and PASSWORD are double-quoted in the SQL.
            string cmdText = "INSERT INTO TBEMAILACCOUNT(EMAIL,DISPLAYNAME,SERVERID,\"DOMAIN\",USERNAME,\"PASSWORD\",\"TENANTID\",\"CLIENTID\",\"CLIENTSECRET\",BODYSUBJECTID,CONFIGXML,GMAILCREDENTIALS,GMAILTOKEN) " +
                " VALUES({0}EMAIL,{0}DISPLAYNAME,{0}SERVERID,{0}" +
                    "DOMAIN,{0}USERNAME,{0}PASSWORD,{0}TENANTID,{0}CLIENTID,{0}CLIENTSECRET," + (account.BodySubject != null ? account.BodySubject.Id.ToString() : "NULL") + ", {0}CONFIGXML, {0}GMAILCREDENTIALS, {0}GMAILTOKEN)";

            // Every {0} becomes the provider prefix. The text must contain no other braces, or
            // string.Format throws.
            cmdText = string.Format(cmdText, dbProvider.DBParameterPrefix());

            // The insert runs on the shared dbConnection and dbTransaction, so it joins whatever
            // transaction this DAO currently holds.
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, cmdText, dbParams, false);
        }

        /// <summary>
        /// Uses the same column mapping as InsertEmailAccount, keyed by account.Id. Every column is
        /// overwritten, so empty fields on the object replace the stored values.
        /// </summary>
        public void UpdateEmailAccount(EmailAccountVO account)
        {
            DataBaseParameters dbParams = new DataBaseParameters();

            dbParams.Add(dbProvider.CreateParameter("EMAIL", account.Email, ParameterDirection.Input, DbType.String));
            dbParams.Add(dbProvider.CreateParameter("DISPLAYNAME", account.DisplayName, ParameterDirection.Input, DbType.String));
            dbParams.Add(dbProvider.CreateParameter("SERVERID", account.Server.Id, ParameterDirection.Input, DbType.Int32));
            dbParams.Add(dbProvider.CreateParameter("DOMAIN", account.Domain, ParameterDirection.Input, DbType.String));
            dbParams.Add(dbProvider.CreateParameter("USERNAME", account.User, ParameterDirection.Input, DbType.String));
            dbParams.Add(dbProvider.CreateParameter("PASSWORD", Cryptography.Encrypt(Cryptography.DefaultKey, account.Password), ParameterDirection.Input, DbType.String));
            dbParams.Add(dbProvider.CreateParameter("TENANTID", Cryptography.Encrypt(Cryptography.DefaultKey, account.TenantID), ParameterDirection.Input, DbType.String));
            dbParams.Add(dbProvider.CreateParameter("CLIENTID", Cryptography.Encrypt(Cryptography.DefaultKey, account.ClientID), ParameterDirection.Input, DbType.String));
            dbParams.Add(dbProvider.CreateParameter("CLIENTSECRET", Cryptography.Encrypt(Cryptography.DefaultKey, account.ClientSecret), ParameterDirection.Input, DbType.String));
            dbParams.Add(dbProvider.CreateParameter("CONFIGXML", CoreUtil.SerializeWithoutXmlReader(account.ConfigXml), ParameterDirection.Input, DbType.String));
            // Unlike InsertEmailAccount, the Gmail credentials and token are passed to Encrypt
            // without first checking whether they are empty.
            dbParams.Add(dbProvider.CreateParameter("GMAILCREDENTIALS", Cryptography.Encrypt(Cryptography.DefaultKey, account.GmailCredentials), ParameterDirection.Input, DbType.String));
            dbParams.Add(dbProvider.CreateParameter("GMAILTOKEN", Cryptography.Encrypt(Cryptography.DefaultKey, account.GmailToken), ParameterDirection.Input, DbType.String));
            dbParams.Add(dbProvider.CreateParameter("ID", account.Id, ParameterDirection.Input, DbType.Int32));

            // BODYSUBJECTID is written into the SQL as a number or NULL, the same way as in the
            // insert.
            string cmdText = "UPDATE TBEMAILACCOUNT SET EMAIL = {0}EMAIL,DISPLAYNAME = {0}DISPLAYNAME,SERVERID = {0}SERVERID,\"DOMAIN\" = {0}" +
                "DOMAIN,USERNAME = {0}USERNAME,\"PASSWORD\" = {0}PASSWORD,\"TENANTID\" = {0}TENANTID,\"CLIENTID\" = {0}CLIENTID,\"CLIENTSECRET\" = {0}" +
                "CLIENTSECRET,BODYSUBJECTID = " + (account.BodySubject != null ? account.BodySubject.Id.ToString() : "NULL") + ", CONFIGXML = {0}CONFIGXML, GMAILCREDENTIALS = {0}GMAILCREDENTIALS, GMAILTOKEN = {0}GMAILTOKEN WHERE ID = {0}ID";

            cmdText = string.Format(cmdText, dbProvider.DBParameterPrefix());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmdText, dbParams, false);
        }

        /// <summary>
        /// Removes the account row by id without checking references. CheckEmailAccountForDelete
        /// performs those checks.
        /// </summary>
        public void DeleteEmailAccount(int accountId)
        {
            DataBaseParameters dbParams = new DataBaseParameters();

            dbParams.Add(dbProvider.CreateParameter("ID", accountId, ParameterDirection.Input, DbType.Int32));

            string cmdText = string.Format("DELETE FROM TBEMAILACCOUNT WHERE ID = {0}ID", dbProvider.DBParameterPrefix());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmdText, dbParams, false);
        }

        /// <summary>
        /// Stores a template. Only the body is transformed before it is written.
        /// </summary>
        public void InsertBodySubject(BodySubjectVO bodySubject)
        {
            DataBaseParameters dbParams = new DataBaseParameters();

            dbParams.Add(dbProvider.CreateParameter("NAME", bodySubject.Name, ParameterDirection.Input, DbType.String));
            dbParams.Add(dbProvider.CreateParameter("SUBJECT", bodySubject.Subject, ParameterDirection.Input, DbType.String));
            // The body is compressed as Unicode text and stored as a string. BuildBodySubjectVO
            // reverses this with Compression.DeCompress, so rows written any other way will not
            // load.
            dbParams.Add(dbProvider.CreateParameter("BODY", Compression.Compress(bodySubject.Body, Encoding.Unicode), ParameterDirection.Input, DbType.String));
 
            string cmdText = "INSERT INTO TBBODYSUBJECT(NAME,SUBJECT,BODY) VALUES({0}NAME,{0}SUBJECT,{0}BODY)";

            cmdText = string.Format(cmdText, dbProvider.DBParameterPrefix());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, cmdText, dbParams, false);
        }

        public void UpdateBodySubject(BodySubjectVO bodySubject)
        {
            DataBaseParameters dbParams = new DataBaseParameters();

            dbParams.Add(dbProvider.CreateParameter("NAME", bodySubject.Name, ParameterDirection.Input, DbType.String));
            dbParams.Add(dbProvider.CreateParameter("SUBJECT", bodySubject.Subject, ParameterDirection.Input, DbType.String));
            dbParams.Add(dbProvider.CreateParameter("BODY", Compression.Compress(bodySubject.Body, Encoding.Unicode), ParameterDirection.Input, DbType.String));
            dbParams.Add(dbProvider.CreateParameter("ID", bodySubject.Id, ParameterDirection.Input, DbType.Int32));

            string cmdText = "UPDATE TBBODYSUBJECT SET NAME = {0}NAME,SUBJECT = {0}SUBJECT,BODY = {0}BODY WHERE ID = {0}ID";

            cmdText = string.Format(cmdText, dbProvider.DBParameterPrefix());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmdText, dbParams, false);
        }

        /// <summary>
        /// Deletes by id only. CheckBodySubjectForDelete looks for accounts, servers and jobs that
        /// still point at the template.
        /// </summary>
        public void DeleteBodySubject(int bodySubjectId)
        {
            DataBaseParameters dbParams = new DataBaseParameters();

            dbParams.Add(dbProvider.CreateParameter("ID", bodySubjectId, ParameterDirection.Input, DbType.Int32));

            string cmdText = string.Format("DELETE FROM TBBODYSUBJECT WHERE ID = {0}ID", dbProvider.DBParameterPrefix());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmdText, dbParams, false);
        }

        /// <summary>
        /// Uses the name/value overload of DataBaseParameters.Add, so no DbType is given here,
        /// unlike the account methods.
        /// </summary>
        public void InsertEmailServer(EmailServerVO server)
        {
            DataBaseParameters dbParams = new DataBaseParameters();

            dbParams.Add("NAME", server.Name);
            dbParams.Add("ADDRESS", server.Address);
            dbParams.Add("PORT", server.Port);
            // The flag is stored as 1 or 0. BuildEmailServerVO reads it as Int16 and then converts
            // it to Boolean.
            dbParams.Add("ENABLESSL", Convert.ToInt16(server.EnableSsl));
            // Protocol and Authentication are stored as the numbers their GetHashCode returns.
            // BuildEmailServerVO casts the stored Int16 back to the enum types.
            dbParams.Add("PROTOCOL", server.Protocol.GetHashCode());
            dbParams.Add("AUTHENTICATION", server.Authentication.GetHashCode());
            dbParams.Add("CONFIGXML", CoreUtil.SerializeWithoutXmlReader(server.ConfigXml));
            
            StringBuilder build = new StringBuilder();
            // The first literal stops after the ENABLESSL placeholder, and the two template ids
            // are appended next. The column list order COLDBODYSUBJECTID, B2BBODYSUBJECTID must
            // match the order of the appends below.
            build.Append("INSERT INTO TBEMAILSERVER(NAME,ADDRESS,PORT,ENABLESSL,COLDBODYSUBJECTID,B2BBODYSUBJECTID,PROTOCOL,AUTHENTICATION,CONFIGXML)" +
                " VALUES({0}NAME,{0}ADDRESS,{0}PORT,{0}ENABLESSL,");

            // For example, a cold template with Id 3 and no B2B template add "3,NULL," to the
            // VALUES list.
            build.Append((server.DefaultColdEmailBodySubject != null ? server.DefaultColdEmailBodySubject.Id.ToString() : "NULL") + ",");
            build.Append((server.DefaultB2BEmailBodySubject != null ? server.DefaultB2BEmailBodySubject.Id.ToString() : "NULL") + ",");
   
            build.Append("{0}PROTOCOL,{0}AUTHENTICATION,{0}CONFIGXML)");

            // Formatting happens only after the whole text is assembled. The appended ids are
            // plain numbers or NULL, so they add no braces for string.Format to trip on.
            string cmdText = string.Format(build.ToString(), dbProvider.DBParameterPrefix());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, cmdText, dbParams, false);
        }

        /// <summary>
        /// Overwrites every column of the server row whose ID is server.Id, including both default
        /// template ids.
        /// </summary>
        public void UpdateEmailServer(EmailServerVO server)
        {
            DataBaseParameters dbParams = new DataBaseParameters();

            dbParams.Add("NAME", server.Name);
            dbParams.Add("ADDRESS", server.Address);
            dbParams.Add("PORT", server.Port);
            dbParams.Add("ENABLESSL", Convert.ToInt16(server.EnableSsl));
            dbParams.Add("PROTOCOL", server.Protocol.GetHashCode());
            dbParams.Add("AUTHENTICATION", server.Authentication.GetHashCode());
            dbParams.Add("CONFIGXML", CoreUtil.SerializeWithoutXmlReader(server.ConfigXml));
            dbParams.Add("ID", server.Id);

            // The trailing comma is there for the COLDBODYSUBJECTID assignment appended next.
            StringBuilder build = new StringBuilder("UPDATE TBEMAILSERVER SET NAME = {0}NAME,ADDRESS = {0}ADDRESS, PORT = {0}PORT, ENABLESSL = {0}ENABLESSL,PROTOCOL = {0}PROTOCOL,AUTHENTICATION = {0}AUTHENTICATION, CONFIGXML = {0}CONFIGXML,");

            build.Append("COLDBODYSUBJECTID=" + (server.DefaultColdEmailBodySubject != null ? server.DefaultColdEmailBodySubject.Id.ToString() : "NULL") + ",");
            // No comma is appended here because the WHERE clause follows directly.
            build.Append("B2BBODYSUBJECTID=" + (server.DefaultB2BEmailBodySubject != null ? server.DefaultB2BEmailBodySubject.Id.ToString() : "NULL"));

            build.Append(" WHERE ID = {0}ID");

            string cmdText = string.Format(build.ToString(), dbProvider.DBParameterPrefix());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmdText, dbParams, false);
        }

        /// <summary>
        /// Deletes without checking references. CheckEmailServerForDelete refuses when any account
        /// still uses this server.
        /// </summary>
        public void DeleteEmailServer(int serverId)
        {
            DataBaseParameters dbParams = new DataBaseParameters();

            dbParams.Add(dbProvider.CreateParameter("ID", serverId, ParameterDirection.Input, DbType.Int32));

            string cmdText = string.Format("DELETE FROM TBEMAILSERVER WHERE ID = {0}ID", dbProvider.DBParameterPrefix());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmdText, dbParams, false);
        }
        
        /// <summary>
        /// The inner join leaves out any account whose SERVERID matches no server row. It adds the
        /// server's NAME as column SERVER. The rows are returned raw, so secret columns stay
        /// encrypted and CONFIGXML stays serialized.
        /// </summary>
        public DataSet FindAllEmailAccounts()
        {
            string cmdText = "SELECT TBE.*,TBS.NAME AS SERVER FROM TBEMAILACCOUNT TBE INNER JOIN TBEMAILSERVER TBS ON TBE.SERVERID = TBS.ID ORDER BY SERVERID";

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdText);
        }

        /// <summary>
        /// Returns raw rows in which ENABLESSL, PROTOCOL and AUTHENTICATION are still numbers and
        /// template references are still ids.
        /// </summary>
        public DataSet FindAllEmailServers()
        {
            string cmdText = "SELECT * FROM TBEMAILSERVER ORDER BY ID";

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdText);
        }

        /// <summary>
        /// The BODY column in this DataSet is still compressed. Only BuildBodySubjectVO
        /// decompresses it.
        /// </summary>
        public DataSet FindAllBodySubjects()
        {
            string cmdText = "SELECT * FROM TBBODYSUBJECT ORDER BY ID";

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdText);
        }

        /// <summary>
        /// Returns null when no row matches. Otherwise it builds the template from the first row.
        /// </summary>
        public BodySubjectVO FindBodySubjectById(int id)
        {
            DataBaseParameters dbParams = new DataBaseParameters();

            dbParams.Add(dbProvider.CreateParameter("ID", id, ParameterDirection.Input, DbType.Int32));

            string cmdText = string.Format("SELECT * FROM TBBODYSUBJECT WHERE ID = {0}ID", dbProvider.DBParameterPrefix());

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdText, dbParams);

            if (ds.Tables[0].Rows.Count > 0)
            {
                return BuildBodySubjectVO(ds.Tables[0].Rows[0]);
            }

            return null;
        }
        
        /// <summary>
        /// Returns null when no row matches. Building the result runs one more query for each
        /// default template id that is set.
        /// </summary>
        public EmailServerVO FindEmailServerById(int id)
        {
            DataBaseParameters dbParams = new DataBaseParameters();

            dbParams.Add(dbProvider.CreateParameter("ID", id, ParameterDirection.Input, DbType.Int32));

            string cmdText = string.Format("SELECT * FROM TBEMAILSERVER WHERE ID = {0}ID", dbProvider.DBParameterPrefix());

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdText, dbParams);

            if (ds.Tables[0].Rows.Count > 0)
            {
                return BuildEmailServerVO(ds.Tables[0].Rows[0]);
            }

            return null;
        }

        /// <summary>
        /// The subquery takes SERVERID from the account row. The result is null if either the
        /// account or its server is missing.
        /// </summary>
        public EmailServerVO FindEmailServerByAccountId(int id)
        {
            
            DataBaseParameters dbParams = new DataBaseParameters();

            dbParams.Add(dbProvider.CreateParameter("ID", id, ParameterDirection.Input, DbType.Int32));

            string cmdText = string.Format("SELECT * FROM TBEMAILSERVER WHERE ID = (SELECT SERVERID FROM TBEMAILACCOUNT WHERE ID = {0}ID)", dbProvider.DBParameterPrefix());

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdText, dbParams);

            if (ds.Tables[0].Rows.Count > 0)
            {
                return BuildEmailServerVO(ds.Tables[0].Rows[0]);
            }

            return null;
        }

        /// <summary>
        /// When no row matches, this returns a new, empty EmailAccountVO rather than null, so
        /// callers cannot test for null to find a missing account.
        /// </summary>
        public EmailAccountVO FindEmailAccountById(int id)
        {
            DataBaseParameters dbParams = new DataBaseParameters();
            
            dbParams.Add(dbProvider.CreateParameter("ID", id, ParameterDirection.Input, DbType.Int32));

            // The SQL is built by concatenation instead of string.Format, but it gives the same
            // text as the other lookups.
            string cmdText = "SELECT * FROM TBEMAILACCOUNT WHERE ID = " + dbProvider.DBParameterPrefix() + "ID";

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdText, dbParams);

            if (ds.Tables[0].Rows.Count > 0)
            {
                return BuildEmailAccountVO(ds.Tables[0].Rows[0]);
            }

            return new EmailAccountVO();
        }

        /// <summary>
        /// The stored address is lowercased in SQL and compared with email as passed, so a match
        /// requires email to be lowercase. A miss returns an empty EmailAccountVO, as in
        /// FindEmailAccountById.
        /// </summary>
        public EmailAccountVO FindEmailAccountByEmail(string email)
        {
            DataBaseParameters dbParams = new DataBaseParameters();

            dbParams.Add(dbProvider.CreateParameter("EMAIL", email, ParameterDirection.Input, DbType.String));

            string cmdText = "SELECT * FROM TBEMAILACCOUNT WHERE LOWER(EMAIL) = " + dbProvider.DBParameterPrefix() + "EMAIL";

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdText, dbParams);

            if (ds.Tables[0].Rows.Count > 0)
            {
                return BuildEmailAccountVO(ds.Tables[0].Rows[0]);
            }

            return new EmailAccountVO();
        }

        /// <summary>
        /// Reads B2BEMAILACCOUNTID from the job row. The result is null only when that value is
        /// DBNull; otherwise the work passes to FindEmailAccountById. The long jobId is sent as an
        /// Int32 parameter.
        /// </summary>
        public EmailAccountVO FindTorrelioJobEmailAccount(long jobId)
        {
            DataBaseParameters dbParams = new DataBaseParameters();

            dbParams.Add(dbProvider.CreateParameter("ID", jobId, ParameterDirection.Input, DbType.Int32));

            string cmdText = "SELECT B2BEMAILACCOUNTID FROM TBNDDJOB WHERE ID = " + dbProvider.DBParameterPrefix() + "ID";

            object obj = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, cmdText, dbParams);

            if (obj != DBNull.Value)
            {
                return FindEmailAccountById(Convert.ToInt32(obj));
            }

            return null;
        }

        /// <summary>
        /// Works the same way for B2BBODYSUBJECTID and delegates to FindBodySubjectById, which
        /// returns null for a missing template.
        /// </summary>
        public BodySubjectVO FindTorrelioJobBodySubject(long jobId)
        {
            DataBaseParameters dbParams = new DataBaseParameters();

            dbParams.Add(dbProvider.CreateParameter("ID", jobId, ParameterDirection.Input, DbType.Int32));

            string cmdText = string.Format("SELECT B2BBODYSUBJECTID FROM TBNDDJOB WHERE ID = {0}ID", dbProvider.DBParameterPrefix());

            object obj = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, cmdText, dbParams);

            if (obj != DBNull.Value)
            {
                return FindBodySubjectById(Convert.ToInt32(obj));
            }

            return null;
        }

        /// <summary>
        /// Maps a TBBODYSUBJECT row. Only BODY needs transforming.
        /// </summary>
        private BodySubjectVO BuildBodySubjectVO(DataRow dataRow)
        {
            BodySubjectVO bodySubject = new BodySubjectVO();

            bodySubject.Id = Convert.ToInt32(dataRow["ID"]);
            bodySubject.Name = Convert.ToString(dataRow["NAME"]);
            bodySubject.Subject = Convert.ToString(dataRow["SUBJECT"]);
            // Reverses the Unicode compression applied by InsertBodySubject and UpdateBodySubject.
            bodySubject.Body = Compression.DeCompress(Convert.ToString(dataRow["BODY"]));
            
            return bodySubject;
        }

        /// <summary>
        /// Maps a TBEMAILSERVER row. Each non-NULL template id triggers a separate
        /// FindBodySubjectById query on the same connection.
        /// </summary>
        private EmailServerVO BuildEmailServerVO(DataRow dataRow)
        {
            EmailServerVO server = new EmailServerVO();

            server.Id = Convert.ToInt32(dataRow["ID"]);
            server.Name = Convert.ToString(dataRow["NAME"]);
            server.Address = Convert.ToString(dataRow["ADDRESS"]);
            server.Port = Convert.ToInt32(dataRow["PORT"]);
            // Reverses the 1/0 storage used when the server is written.
            server.EnableSsl = Convert.ToBoolean(Convert.ToInt16(dataRow["ENABLESSL"]));
            server.Protocol = (Protocol)Convert.ToInt16(dataRow["PROTOCOL"]);
            server.Authentication = (Authentication)Convert.ToInt16(dataRow["AUTHENTICATION"]);
               
            if (dataRow["COLDBODYSUBJECTID"] != DBNull.Value)
                server.DefaultColdEmailBodySubject = FindBodySubjectById(Convert.ToInt32(dataRow["COLDBODYSUBJECTID"]));

            if (dataRow["B2BBODYSUBJECTID"] != DBNull.Value)
                server.DefaultB2BEmailBodySubject = FindBodySubjectById(Convert.ToInt32(dataRow["B2BBODYSUBJECTID"]));
 
            // When CONFIGXML is NULL, ConfigXml keeps whatever value a new EmailServerVO has.
            if (dataRow["CONFIGXML"] != DBNull.Value)
                server.ConfigXml = (EmailServerConfigXml)CoreUtil.Deserialize(Convert.ToString(dataRow["CONFIGXML"]), typeof(EmailServerConfigXml));

            return server;
        }

        /// <summary>
        /// Maps a TBEMAILACCOUNT row. Loading the server and the account template can cascade into
        /// up to four more queries: the account template, the server, and the server's two
        /// defaults.
        /// </summary>
        private EmailAccountVO BuildEmailAccountVO(DataRow dataRow)
        {
            EmailAccountVO account = new EmailAccountVO();

            account.DisplayName = Convert.ToString(dataRow["DISPLAYNAME"]);
            account.Domain = Convert.ToString(dataRow["DOMAIN"]);
            account.Email = Convert.ToString(dataRow["EMAIL"]);
            account.Id = Convert.ToInt32(dataRow["ID"]);

            // Convert.ToString turns DBNull into an empty string, so both NULL and empty columns
            // become String.Empty without calling Decrypt.
            if (String.IsNullOrEmpty(Convert.ToString(dataRow["PASSWORD"])))
                account.Password = String.Empty;
            else
                account.Password = Cryptography.Decrypt(Cryptography.DefaultKey, Convert.ToString(dataRow["PASSWORD"]));

            if (String.IsNullOrEmpty(Convert.ToString(dataRow["TENANTID"])))
                account.TenantID = String.Empty;
            else
                account.TenantID = Cryptography.Decrypt(Cryptography.DefaultKey, Convert.ToString(dataRow["TENANTID"]));

            if (String.IsNullOrEmpty(Convert.ToString(dataRow["CLIENTID"])))
                account.ClientID = String.Empty;
            else
                account.ClientID = Cryptography.Decrypt(Cryptography.DefaultKey, Convert.ToString(dataRow["CLIENTID"]));

            if (String.IsNullOrEmpty(Convert.ToString(dataRow["CLIENTSECRET"])))
                account.ClientSecret = String.Empty;
            else
                account.ClientSecret = Cryptography.Decrypt(Cryptography.DefaultKey, Convert.ToString(dataRow["CLIENTSECRET"]));

            account.User = Convert.ToString(dataRow["USERNAME"]);

            // When the id is NULL, BodySubject is left unset. A set id whose row is gone yields
            // null from FindBodySubjectById.
            if (dataRow["BODYSUBJECTID"] != DBNull.Value)
                account.BodySubject = FindBodySubjectById(Convert.ToInt32(dataRow["BODYSUBJECTID"]));

            // Server stays unset when SERVERID is NULL, and FindEmailServerById gives null for a
            // dangling id.
            if (dataRow["SERVERID"] != DBNull.Value)
                account.Server = FindEmailServerById(Convert.ToInt32(dataRow["SERVERID"]));

            if (dataRow["CONFIGXML"] != DBNull.Value)
                account.ConfigXml = (EmailAccountConfigXml)CoreUtil.Deserialize(Convert.ToString(dataRow["CONFIGXML"]), typeof(EmailAccountConfigXml));


            // The Gmail columns go through the same empty-or-decrypt rule as the other secrets,
            // which matches the NULL that the insert stores for empty values.
            if (String.IsNullOrEmpty(Convert.ToString(dataRow["GMAILCREDENTIALS"])))
                account.GmailCredentials = String.Empty;
            else
                account.GmailCredentials = Cryptography.Decrypt(Cryptography.DefaultKey, Convert.ToString(dataRow["GMAILCREDENTIALS"]));

            if (String.IsNullOrEmpty(Convert.ToString(dataRow["GMAILTOKEN"])))
                account.GmailToken = String.Empty;
            else
                account.GmailToken = Cryptography.Decrypt(Cryptography.DefaultKey, Convert.ToString(dataRow["GMAILTOKEN"]));

            return account;
        }

        /// <summary>
        /// Runs three reference checks in order: accounts, then servers, then jobs. The first count
        /// above zero throws, and its message names which kind of reference blocks the deletion.
        /// </summary>
        public void CheckBodySubjectForDelete(int bodySubjectId)
        {
            // The integer id is written directly into the SQL, so no parameter list is built.
            string cmdText = "SELECT COUNT(*) FROM TBEMAILACCOUNT WHERE BODYSUBJECTID = " + bodySubjectId.ToString();

            int count = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, System.Data.CommandType.Text, cmdText));

            if (count > 0)
                throw new BusinessException("A exclusão não pode ser realizada. Existem contas de e-mail associadas a este corpo/assunto.");

            // A template used as either the cold or the B2B default of any server blocks deletion.
            cmdText = "SELECT COUNT(*) FROM TBEMAILSERVER WHERE COLDBODYSUBJECTID = " + bodySubjectId.ToString() + " OR B2BBODYSUBJECTID = " + bodySubjectId.ToString();

            count = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, System.Data.CommandType.Text, cmdText));

            if (count > 0)
                throw new BusinessException("A exclusão não pode ser realizada. Existem servidores associados a este corpo/assunto.");

            // Only the job's B2BBODYSUBJECTID column is checked here.
            cmdText = "SELECT COUNT(*) FROM TBNDDJOB WHERE B2BBODYSUBJECTID = " + bodySubjectId.ToString();

            count = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, System.Data.CommandType.Text, cmdText));

            if (count > 0)
                throw new BusinessException("A exclusão não pode ser realizada. Existem Jobs associados a este corpo/assunto.");
        }

        /// <summary>
        /// Only accounts are checked. A server's default templates do not block its deletion.
        /// </summary>
        public void CheckEmailServerForDelete(int serverId)
        {
            string cmdText = "SELECT COUNT(*) FROM TBEMAILACCOUNT WHERE SERVERID = " + serverId.ToString();

            int count = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, System.Data.CommandType.Text, cmdText));

            if (count > 0)
                throw new BusinessException("A exclusão não pode ser realizada. Existem contas de e-mail associadas a este servidor.");
        }

        /// <summary>
        /// Blocks deletion when the account is referenced by a job's B2BEMAILACCOUNTID, by the B2B
        /// or Cold section of the general settings, or by the ENTRYXML of certain jobs. The checks
        /// run in that order.
        /// </summary>
        public void CheckEmailAccountForDelete(int accountId)
        {
            string cmdText = "SELECT COUNT(*) FROM TBNDDJOB WHERE B2BEMAILACCOUNTID = " + accountId.ToString();

            int count = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, System.Data.CommandType.Text, cmdText));

            if (count > 0)
                throw new BusinessException("A exclusão não pode ser realizada. Existem Jobs associados a esta conta de e-mail.");

            // A settings section that is null is skipped, and only its EmailAccountId is compared.
            if (JalvaTec.Services.Util.GeneralSettings.Instance.B2BConfig != null && JalvaTec.Services.Util.GeneralSettings.Instance.B2BConfig.EmailAccountId == accountId)
                throw new BusinessException("A exclusão não pode ser realizada. Existem configurações B2B associadas a esta conta de e-mail.");

            if (JalvaTec.Services.Util.GeneralSettings.Instance.ColdConfig != null && JalvaTec.Services.Util.GeneralSettings.Instance.ColdConfig.EmailAccountId == accountId)
                throw new BusinessException("A exclusão não pode ser realizada. Existem configurações Cold associadas a esta conta de e-mail.");
                

            // Only job rows whose KIND is 10, 11 or 12 are scanned, and every matching row's XML
            // is parsed on each call.
            string sql = @"  SELECT ENTRYXML FROM TBNDDJOB WHERE KIND = 10 or KIND = 11 or KIND = 12";

            using (IDataReader dr = DataBaseHelper.ExecuteReader(dbConnection, dbTransaction, CommandType.Text, sql))
            {
                while (dr.Read())
                {
                    // Rows with NULL or empty ENTRYXML are skipped before parsing.
                    if (!dr.IsDBNull(0) && !string.IsNullOrEmpty(dr[0].ToString()))
                    {
                        var manipulation = new XmlManipulation(dr[0].ToString());

                        // Both the EmailAccount tag and the EventsNotificationsEmailAccountID tag
                        // are compared with the id. The first matching job throws, and the using
                        // block disposes the reader while the exception propagates.
                        if (Convert.ToInt32(manipulation.TagSeek("EmailAccount")) == accountId || Convert.ToInt32(manipulation.TagSeek("EventsNotificationsEmailAccountID")) == accountId)
                        {
                            throw new BusinessException("Não é possível excluir a conta de email selecionada pois está vinculada a um Job.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the row is missing or the stored token is empty. Otherwise it returns
        /// the decrypted token. The id is formatted straight into the SQL.
        /// </summary>
        public string GetGmailToken(long accountId)
        {
            string token = "";
            string sql = string.Format("SELECT GMAILTOKEN FROM TBEMAILACCOUNT WHERE ID = {0}", accountId);
            var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            if (ds.Tables[0].Rows.Count > 0)
            {
                token = Convert.ToString(ds.Tables[0].Rows[0]["GMAILTOKEN"]);
            }

            if (string.IsNullOrEmpty(token))
                return null;
            else
              return Cryptography.Decrypt(Cryptography.DefaultKey, token);
        }



        /// <summary>
        /// Overwrites only GMAILTOKEN. The token is encrypted without the empty check that
        /// InsertEmailAccount makes, and GetGmailToken decrypts whatever is stored here.
        /// </summary>
        public void UpdateGmailToken(long accountId, string token)
        {
            DataBaseParameters dbParams = new DataBaseParameters();

            dbParams.Add(dbProvider.CreateParameter("GMAILTOKEN", Cryptography.Encrypt(Cryptography.DefaultKey, token), ParameterDirection.Input, DbType.String));
            dbParams.Add(dbProvider.CreateParameter("ID", accountId, ParameterDirection.Input, DbType.Int32));

            string cmdText = "UPDATE TBEMAILACCOUNT SET GMAILTOKEN = {0}GMAILTOKEN WHERE ID = {0}ID";

            cmdText = string.Format(cmdText, dbProvider.DBParameterPrefix());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmdText, dbParams, false);
        }

    }
}
