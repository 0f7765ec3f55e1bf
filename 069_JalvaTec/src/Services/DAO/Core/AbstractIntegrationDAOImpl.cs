/*
 * Stores integration configurations in the TBINTEGRATION table. Each row holds a name, a numeric
 * type, a token and an XML blob with the settings for that type. Insert and update turn a
 * DefaultIntegrationVO or DatabaseIntegrationVO into that XML through the matching encoder, then
 * write it with provider-prefixed parameters. Every read runs a query, picks a decoder from the
 * stored type, and fills Id, Name, Type and Token from the row's columns. The encoders and
 * decoders must agree on element names, and the decoders keep the value object's defaults for
 * elements missing from older XML. Every statement passes the inherited dbConnection and
 * dbTransaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml.Linq;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Business.Config;
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.Util;
using System.Xml;
using System.Linq;
using System.IO;

namespace JalvaTec.Services.DAO.Core
{
    /// <summary>
    /// Implements IIntegrationDAO on top of AbstractDAOImpl and uses its dbProvider for parameter
    /// prefixes, parameter creation and identity retrieval. Only InsertIntegration and
    /// UpdateIntegration are virtual, so a subclass can replace the write side while the read
    /// queries and the XML mapping stay shared. The encoders are protected and the decoders are
    /// private.
    /// </summary>
    public class AbstractIntegrationDAOImpl : AbstractDAOImpl, IIntegrationDAO
    {
        /// <summary>
        /// Insere um Integration em uma conexão dada
        /// </summary>
        /// <param name="integration"></param>
        /// <returns>ID do integracao inserido</returns>
        public virtual long InsertIntegration(AbstractIntegrationVO integration)
        {
            // The prefix is spliced into the SQL text with string.Format, while the parameters
            // below are added by their bare names. With a prefix such as "@", the text becomes
            // "VALUES (@NAME, ...)" and the parameter added as "NAME" binds to it.
            string parameterPrefix = dbProvider.DBParameterPrefix();

            // ID is not listed among the inserted columns; the new key is read afterwards with
            // GetIdentity.
            string sql = string.Format(@"INSERT INTO TBINTEGRATION (NAME, INTEGRATIONTYPE, XMLDATA, TOKEN) " +
                               "VALUES ({0}NAME, {0}INTEGRATIONTYPE, {0}XMLDATA, {0}TOKEN)", parameterPrefix);

            // The encoder is chosen by runtime type. A DefaultIntegrationVO uses the default
            // layout; anything else is cast to DatabaseIntegrationVO. Any other subclass of
            // AbstractIntegrationVO therefore throws InvalidCastException here, before anything is
            // written.
            string xml = integration is DefaultIntegrationVO ? EncodeDefaultIntegrationFields((DefaultIntegrationVO)integration) : EncodeDatabaseIntegrationFields((DatabaseIntegrationVO)integration);

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("NAME", integration.Name);
            // The enum is stored as the text of its integer value. Every reader casts
            // Convert.ToInt32 of this column back to IntegrationType, so renumbering enum members
            // would change how existing rows decode.
            parameters.Add("INTEGRATIONTYPE", ((int)integration.Type).ToString());
            parameters.Add("XMLDATA", xml);
            // Token is written as given; every read path turns a NULL TOKEN back into 0.
            parameters.Add("TOKEN", integration.Token);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);

            // The new key is read through the same connection and transaction that ran the INSERT,
            // so this call has to stay directly after it. The returned value is the integration's
            // new Id.
            return dbProvider.GetIdentity("TBINTEGRATION", dbConnection, dbTransaction);

        }

        /// <summary>
        /// Atualiza os dados do Integration na fonte de dados
        /// </summary>
        /// <param name="integration">integracao pelo qual serão carregados os dados de atualização</param>
        public virtual void UpdateIntegration(AbstractIntegrationVO integration)
        {
            // Uses the same SQL shape as the insert plus a WHERE on ID. The ExecuteNonQuery result
            // is not checked, so an Id with no row updates nothing and raises no error.
            string parameterPrefix = dbProvider.DBParameterPrefix();

            string sql = string.Format(@"UPDATE TBINTEGRATION SET NAME = {0}NAME, INTEGRATIONTYPE = {0}INTEGRATIONTYPE, " +
                                         "XMLDATA = {0}XMLDATA, TOKEN = {0}TOKEN WHERE ID = {0}ID", parameterPrefix);

            // Uses the same encoder choice as InsertIntegration, so the whole XMLDATA blob is
            // rewritten from the value object rather than merged with what was stored before.
            string xml = integration is DefaultIntegrationVO ? EncodeDefaultIntegrationFields((DefaultIntegrationVO)integration) : EncodeDatabaseIntegrationFields((DatabaseIntegrationVO)integration);

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("NAME", integration.Name);
            parameters.Add("INTEGRATIONTYPE", ((int)integration.Type).ToString());
            parameters.Add("XMLDATA", xml);
            parameters.Add("TOKEN", integration.Token);
            // integration.Id selects the row. Name, Type, Token and XMLDATA are all overwritten,
            // including a change of type between Default and Database.
            parameters.Add("ID", integration.Id);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Finds the integration linked to a job row by joining TBNDDJOB to TBINTEGRATION on
        /// INTEGRATIONID and filtering on the job's ID, so the argument is a job key, not an
        /// integration key. Only the first result row is used. If no integration is linked, the
        /// table is empty and the first Rows[0] read throws IndexOutOfRangeException.
        /// </summary>
        public AbstractIntegrationVO GetIntegrationByTorrelioEntryJobId(long entryJobId)
        {
            DataBaseParameters parameters = new DataBaseParameters();
            // The job id is bound as a typed input parameter created by dbProvider, and the SQL
            // text below refers to it with the provider's prefix.
            parameters.Add(dbProvider.CreateParameter("ID", entryJobId, ParameterDirection.Input, DbType.Int32));

            StringBuilder sbSQL = new StringBuilder();
            AbstractIntegrationVO integration = null;

            sbSQL.Append("SELECT TBI.ID, TBI.NAME, TBI.INTEGRATIONTYPE, TBI.XMLDATA, TBI.TOKEN FROM TBNDDJOB TBJOB ");
            sbSQL.Append("INNER JOIN TBINTEGRATION TBI ON TBI.ID = TBJOB.INTEGRATIONID ");
            sbSQL.Append("WHERE TBJOB.ID = ").Append(dbProvider.DBParameterPrefix() + "ID");

            string sql = sbSQL.ToString();

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            // The decoder is chosen from the stored INTEGRATIONTYPE. Only Default and Database
            // have decoders, so the stored value must be one of those two for the assignments
            // below to have an object to fill.
            IntegrationType integrationType = (IntegrationType)Convert.ToInt32(ds.Tables[0].Rows[0]["INTEGRATIONTYPE"]);

            if (integrationType == IntegrationType.Default)
                integration = DecodeDefaultIntegrationFields(Convert.ToString(ds.Tables[0].Rows[0]["XMLDATA"]));
            else if (integrationType == IntegrationType.Database)
                integration = DecodeDatabaseIntegrationFields(Convert.ToString(ds.Tables[0].Rows[0]["XMLDATA"]));

            // The Id set here is the integration's TBI.ID, not the entryJobId argument.
            integration.Id = Convert.ToInt64(ds.Tables[0].Rows[0]["ID"]);
            integration.Name = Convert.ToString(ds.Tables[0].Rows[0]["NAME"]);
            integration.Type = integrationType;
            // A NULL TOKEN column becomes 0 instead of being passed to Convert.ToInt64.
            integration.Token = ds.Tables[0].Rows[0]["TOKEN"] != DBNull.Value ? Convert.ToInt64(ds.Tables[0].Rows[0]["TOKEN"]) : 0;

            return integration;
        }

        /// <summary>
        /// Consulta um objeto integração carregado com base no identificador passado
        /// </summary>
        /// <param name="id">Identificador da integração a ser consultado</param>
        /// <returns>Integração com os dados carregados</returns>
        public AbstractIntegrationVO GetIntegration(long id)
        {
            AbstractIntegrationVO integration = null;

            // The id is appended to the SQL text as its decimal form rather than bound as a
            // parameter; for example, id 42 gives "... WHERE ID = 42". An id with no row leaves
            // Rows empty, and the Rows[0] reads below throw.
            string sql = "SELECT NAME, INTEGRATIONTYPE, XMLDATA, TOKEN FROM TBINTEGRATION WHERE ID = " + id;
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            // XMLDATA is read with Convert.ToString, which turns a NULL column into an empty
            // string. XDocument.Parse rejects an empty string in the decoder, so every stored row
            // needs XML in that column.
            IntegrationType integrationType = (IntegrationType)Convert.ToInt32(ds.Tables[0].Rows[0]["INTEGRATIONTYPE"]);

            if (integrationType == IntegrationType.Default)
                integration = DecodeDefaultIntegrationFields(Convert.ToString(ds.Tables[0].Rows[0]["XMLDATA"]));
            else if (integrationType == IntegrationType.Database)
                integration = DecodeDatabaseIntegrationFields(Convert.ToString(ds.Tables[0].Rows[0]["XMLDATA"]));

            // Id comes from the argument because this query does not select the ID column.
            integration.Id = id;
            integration.Name = Convert.ToString(ds.Tables[0].Rows[0]["NAME"]);
            integration.Type = integrationType;
            integration.Token = ds.Tables[0].Rows[0]["TOKEN"] != DBNull.Value ? Convert.ToInt64(ds.Tables[0].Rows[0]["TOKEN"]) : 0;

            return integration;
        }

        /// <summary>	
        /// Remove a integração da fonte de dados
        /// </summary>	
        /// <param name="integration">Integração a ser removida</param>	
        public void RemoveIntegration(AbstractIntegrationVO integration)
        {
            // Only integration.Id is used; the other properties are ignored. Deleting an id that
            // has no row affects nothing.
            string parameterPrefix = dbProvider.DBParameterPrefix();
            string sql = "DELETE FROM TBINTEGRATION WHERE ID = {0}ID";
            string dai = string.Format(sql, parameterPrefix);

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // The key is created through dbProvider with an explicit direction and DbType, while
            // Insert and Update add their values by name only.
            IDataParameter param = dbProvider.CreateParameter("ID", integration.Id, ParameterDirection.Input, DbType.Int32);
            parameters.Add(param);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, dai, parameters, false);
        }

        /// <summary>
        /// Consulta integracao pelo tipo
        /// </summary>
        /// <param name="type">Tipo de integração pelo qual será efetuada a busca</param>
        /// <returns>Lista de integrações encontradas na busca</returns>
        public List<AbstractIntegrationVO> GetIntegrations(IntegrationType type)
        {
            // The list is created before the query, so a type with no rows returns an empty list
            // rather than null.
            List<AbstractIntegrationVO> integrations = new List<AbstractIntegrationVO>();
            AbstractIntegrationVO integration = null;

            string sql = "SELECT ID, NAME, INTEGRATIONTYPE, XMLDATA, TOKEN FROM TBINTEGRATION WHERE INTEGRATIONTYPE = {0}INTEGRATIONTYPE";
            string dai = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // The filter value is the enum's integer as text, the same form Insert and Update
            // write into INTEGRATIONTYPE.
            IDataParameter param = dbProvider.CreateParameter("INTEGRATIONTYPE", ((int)type).ToString(), ParameterDirection.Input, DbType.Int32);
            parameters.Add(param);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, dai, parameters);

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // The decoder and the Type assigned below come from the argument rather than the
                // row; the WHERE clause makes them equal. A type other than Default or Database
                // decodes nothing, which leaves integration null on the first row.
                if (type == IntegrationType.Default)
                    integration = DecodeDefaultIntegrationFields(Convert.ToString(row["XMLDATA"]));
                else if (type == IntegrationType.Database)
                    integration = DecodeDatabaseIntegrationFields(Convert.ToString(row["XMLDATA"]));

                // The ID column is converted with Convert.ToInt32 before being stored in the Id
                // property.
                integration.Id = Convert.ToInt32(row["ID"]);
                integration.Name = Convert.ToString(row["NAME"]);
                integration.Type = type;
                integration.Token = row["TOKEN"] != DBNull.Value ? Convert.ToInt64(row["TOKEN"]) : 0;

                // Each decoder call creates a new object, so every list element is distinct even
                // though the variable is declared outside the loop.
                integrations.Add(integration);
            }

            return integrations;
        }

        /// <summary>
        /// Retorna todos os Integrations cadastrados
        /// </summary>
        /// <returns></returns>
        public List<AbstractIntegrationVO> GetIntegrations()
        {
            // Returns every row, Default and Database mixed, in whatever order the database
            // yields, since the query has no ORDER BY. An empty table gives an empty list.
            List<AbstractIntegrationVO> integrations = new List<AbstractIntegrationVO>();
            AbstractIntegrationVO integration = null;

            string sql = "SELECT ID, NAME, INTEGRATIONTYPE, XMLDATA, TOKEN FROM TBINTEGRATION";

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // Unlike the filtered overload, the type is read from each row, so each element
                // gets the decoder that matches its own stored type.
                IntegrationType integrationType = (IntegrationType)Convert.ToInt32(row["INTEGRATIONTYPE"]);

                if (integrationType == IntegrationType.Default)
                    integration = DecodeDefaultIntegrationFields(Convert.ToString(row["XMLDATA"]));
                else if (integrationType == IntegrationType.Database)
                    integration = DecodeDatabaseIntegrationFields(Convert.ToString(row["XMLDATA"]));

                integration.Id = Convert.ToInt32(row["ID"]);
                integration.Name = Convert.ToString(row["NAME"]);
                integration.Type = integrationType;
                integration.Token = row["TOKEN"] != DBNull.Value ? Convert.ToInt64(row["TOKEN"]) : 0;

                integrations.Add(integration);
            }

            return integrations;
        }

        /// <summary>
        /// Rebuilds a DefaultIntegrationVO from the XML written by EncodeDefaultIntegrationFields.
        /// Plain text settings are copied directly. Booleans and the encode format are parsed only
        /// when they have a value, so an empty value leaves the constructor default in place.
        /// Convert.ToBoolean accepts "True" or "False" in any case, which covers what bool.ToString
        /// writes in the encoder.
        /// </summary>
        private DefaultIntegrationVO DecodeDefaultIntegrationFields(string xml)
        {
            // Malformed or empty XML makes XDocument.Parse throw XmlException, which reaches the
            // calling Get method unchanged.
            XDocument doc = XDocument.Parse(xml);
            DefaultIntegrationVO integration = new DefaultIntegrationVO();

            XElement fields = doc.FindElement("fields");
            // The serialized "fields" element, children included, is kept as text so the checks
            // below can test whether a tag name occurs in it before reading that element.
            string strFields = fields.ToString();

            integration.FilePath = fields.FindChild("filePath").ValueOrDefault();
            integration.FileType = fields.FindChild("fileType").ValueOrDefault();

            // For example, a haveHierarchy value of "True" sets HaveHierarchy to true, while an
            // empty value skips the assignment and keeps the default.
            string haveHierarchy = fields.FindChild("haveHierarchy").ValueOrDefault();
            if (!string.IsNullOrEmpty(haveHierarchy))
                integration.HaveHierarchy = Convert.ToBoolean(haveHierarchy);

            string haveDigVal = fields.FindChild("haveDigVal").ValueOrDefault();
            if (!string.IsNullOrEmpty(haveDigVal))
                integration.HaveDigVal = Convert.ToBoolean(haveDigVal);

            string hyphenSeparator = fields.FindChild("hyphenSeparator").ValueOrDefault();
            if (!string.IsNullOrEmpty(hyphenSeparator))
                integration.HyphenSeparator = Convert.ToBoolean(hyphenSeparator);

            // Compatibilidade com versões anteriores. Dessa forma é garantido compatibilidade com atualizações 
            // de programa, onde o usuário possivelmente já tinha configurado uma integração e não se preocupou em reconfigura-la.
            integration.PatternFileNameEnv = strFields.IndexOf("patternFileNameEnv") != -1 ? fields.FindChild("patternFileNameEnv").ValueOrDefault() : integration.PatternFileNameEnv;
            // Each ternary keeps the property's current value, which is the one the new
            // DefaultIntegrationVO was built with, whenever the tag name is absent from the text.
            // For example, XML saved without "patternFileNamePix" leaves PatternFileNamePix at its
            // constructor value instead of overwriting it.
            integration.PatternFileNameCanc = strFields.IndexOf("patternFileNameCanc") != -1 ? fields.FindChild("patternFileNameCanc").ValueOrDefault() : integration.PatternFileNameCanc;
            integration.PatternFileNameInut = strFields.IndexOf("patternFileNameInut") != -1 ? fields.FindChild("patternFileNameInut").ValueOrDefault() : integration.PatternFileNameInut;
            integration.PatternFileNamePrint = strFields.IndexOf("patternFileNamePrint") != -1 ? fields.FindChild("patternFileNamePrint").ValueOrDefault() : integration.PatternFileNamePrint;
            integration.PatternFileNameDPEC = strFields.IndexOf("patternFileNameDPEC") != -1 ? fields.FindChild("patternFileNameDPEC").ValueOrDefault() : integration.PatternFileNameDPEC;
            integration.PatternFileNameEPEC = strFields.IndexOf("patternFileNameEPEC") != -1 ? fields.FindChild("patternFileNameEPEC").ValueOrDefault() : integration.PatternFileNameEPEC;
            integration.PatternFileNameError = strFields.IndexOf("patternFileNameError") != -1 ? fields.FindChild("patternFileNameError").ValueOrDefault() : integration.PatternFileNameError;
            integration.PatternFileNameRelated = strFields.IndexOf("patternFileNameRelated") != -1 ? fields.FindChild("patternFileNameRelated").ValueOrDefault() : integration.PatternFileNameRelated;
            integration.PatternFileNameCanc2 = strFields.IndexOf("patternFileNameCanc2") != -1 ? fields.FindChild("patternFileNameCanc2").ValueOrDefault() : integration.PatternFileNameCanc2;
            integration.PatternFileNameEvent = strFields.IndexOf("patternFileNameEvent") != -1 ? fields.FindChild("patternFileNameEvent").ValueOrDefault() : integration.PatternFileNameEvent;
            integration.PatternFileNameProcEvent = strFields.IndexOf("patternFileNameProcEvent") != -1 ? fields.FindChild("patternFileNameProcEvent").ValueOrDefault() : integration.PatternFileNameProcEvent;
            integration.PatternFileNameADe = strFields.IndexOf("patternFileNameADe") != -1 ? fields.FindChild("patternFileNameADe").ValueOrDefault() : integration.PatternFileNameADe;
            integration.PatternFileNameDestConsult = strFields.IndexOf("patternFileNameDestConsult") != -1 ? fields.FindChild("patternFileNameDestConsult").ValueOrDefault() : integration.PatternFileNameDestConsult;
            integration.PatternFileNameAuditorNFe = strFields.IndexOf("patternFileNameAuditorNFe") != -1 ? fields.FindChild("patternFileNameAuditorNFe").ValueOrDefault() : integration.PatternFileNameAuditorNFe;
            integration.PatternFileNameDFe = strFields.IndexOf("patternFileNameDFe") != -1 ? fields.FindChild("patternFileNameDFe").ValueOrDefault() : integration.PatternFileNameDFe;
            integration.PatternFileNameConsNaoEnc = strFields.IndexOf("patternFileNameConsNaoEnc") != -1 ? fields.FindChild("patternFileNameConsNaoEnc").ValueOrDefault() : integration.PatternFileNameConsNaoEnc;
            integration.PatternFileNameBol = strFields.IndexOf("patternFileNameBol") != -1 ? fields.FindChild("patternFileNameBol").ValueOrDefault() : integration.PatternFileNameBol;
            integration.PatternFileNameRecopi = strFields.IndexOf("patternFileNameRecopi") != -1 ? fields.FindChild("patternFileNameRecopi").ValueOrDefault() : integration.PatternFileNameRecopi;
            integration.PatternFileNamePix = strFields.IndexOf("patternFileNamePix") != -1 ? fields.FindChild("patternFileNamePix").ValueOrDefault() : integration.PatternFileNamePix;
            // The boolean settings use the same presence test. Once the tag is found, its value
            // goes through Convert.ToBoolean, so any text other than True or False throws
            // FormatException instead of falling back to the default.
            integration.RemoveTimeZone = strFields.IndexOf("removeTimeZone") != -1 ? Convert.ToBoolean(fields.FindChild("removeTimeZone").ValueOrDefault()) : integration.RemoveTimeZone;
            integration.IntegrateReturnSend = strFields.IndexOf("integrateReturnSend") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnSend").ValueOrDefault()) : integration.IntegrateReturnSend;
            integration.IntegrateReturnNullify = strFields.IndexOf("integrateReturnNullify") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnNullify").ValueOrDefault()) : integration.IntegrateReturnNullify;
            integration.IntegrateReturnDPEC = strFields.IndexOf("integrateReturnDPEC") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnDPEC").ValueOrDefault()) : integration.IntegrateReturnDPEC;
            integration.IntegrateReturnError = strFields.IndexOf("integrateReturnError") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnError").ValueOrDefault()) : integration.IntegrateReturnError;
            integration.IntegrateReturnProcEvent = strFields.IndexOf("integrateReturnProcEvent") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnProcEvent").ValueOrDefault()) : integration.IntegrateReturnProcEvent;
            integration.IntegrateReturnCancCut = strFields.IndexOf("integrateReturnCancCut") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnCancCut").ValueOrDefault()) : integration.IntegrateReturnCancCut;
            integration.IntegrateReturnConsDest = strFields.IndexOf("integrateReturnConsDest") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnConsDest").ValueOrDefault()) : integration.IntegrateReturnConsDest;
            integration.IntegrateReturnCancel = strFields.IndexOf("integrateReturnCancel") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnCancel").ValueOrDefault()) : integration.IntegrateReturnCancel;
            integration.IntegrateReturnPrint = strFields.IndexOf("integrateReturnPrint") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnPrint").ValueOrDefault()) : integration.IntegrateReturnPrint;
            integration.IntegrateReturnRelated = strFields.IndexOf("integrateReturnRelated") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnRelated").ValueOrDefault()) : integration.IntegrateReturnRelated;
            integration.IntegrateReturnEvent = strFields.IndexOf("integrateReturnEvent") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnEvent").ValueOrDefault()) : integration.IntegrateReturnEvent;
            integration.IntegrateReturnADe = strFields.IndexOf("integrateReturnADe") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnADe").ValueOrDefault()) : integration.IntegrateReturnADe;
            integration.IntegrateReturnEPEC = strFields.IndexOf("integrateReturnEPEC") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnEPEC").ValueOrDefault()) : integration.IntegrateReturnEPEC;
            integration.IntegrateReturnAuditorNFe = strFields.IndexOf("integrateReturnAuditorNFe") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnAuditorNFe").ValueOrDefault()) : integration.IntegrateReturnAuditorNFe;
            integration.IntegrateReturnDFe = strFields.IndexOf("integrateReturnDFe") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnDFe").ValueOrDefault()) : integration.IntegrateReturnDFe;
            integration.IntegrateReturnConsNaoEnc = strFields.IndexOf("integrateReturnConsNaoEnc") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnConsNaoEnc").ValueOrDefault()) : integration.IntegrateReturnConsNaoEnc;
            integration.IntegrateReturnBol = strFields.IndexOf("integrateReturnBol") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnBol").ValueOrDefault()) : integration.IntegrateReturnBol;
            integration.IntegrateReturnRecopi = strFields.IndexOf("integrateReturnRecopi") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnRecopi").ValueOrDefault()) : integration.IntegrateReturnRecopi;
            integration.IntegrateReturnPix = strFields.IndexOf("integrateReturnPix") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnPix").ValueOrDefault()) : integration.IntegrateReturnPix;
            // Unlike the other settings, a missing schemaErrorIntegrationType gives the enum value
            // 0 rather than the value object's default. A present value is parsed as an integer,
            // matching the number the encoder writes.
            integration.SchemaErrorIntegrationType = (SchemaErrorIntegrationType)(strFields.IndexOf("schemaErrorIntegrationType") != -1 ? Convert.ToInt32(fields.FindChild("schemaErrorIntegrationType").ValueOrDefault()) : 0);

            // encode holds the integer of the Format enum; an empty or missing value leaves Encode
            // unchanged.
            string encode = fields.FindChild("encode").ValueOrDefault();
            if (!string.IsNullOrEmpty(encode))
                integration.Encode = (Format)Convert.ToInt32(encode);

            // Especificação de destinação de arquivo
            XElement nodeDefinitionDestFile = fields.FindChild("definitionDestFile");
            // An XElement's string form always contains at least its own tag, so this test only
            // tells a missing definitionDestFile element (null) from a present one.
            if (!string.IsNullOrEmpty(nodeDefinitionDestFile != null ? nodeDefinitionDestFile.ToString() : null))
            {
                // Each "fields" child of definitionDestFile is one destination rule. The encoder
                // writes it with cnpj, search, RepositoryPath and BreakForSerie children.
                IEnumerable<XElement> definitionDestFiles = nodeDefinitionDestFile.FindChildren("fields");
                foreach (XElement x in definitionDestFiles)
                {
                    EspecificationDestFileVO espec = new EspecificationDestFileVO();

                    string cnpj = x.FindChild("cnpj").ValueOrDefault();
                    if (!string.IsNullOrEmpty(cnpj))
                        espec.Cnpj = cnpj;
                    espec.Search = x.FindChild("search").ValueOrDefault();
                    espec.RepositoryPath = x.FindChild("RepositoryPath").ValueOrDefault();
                    // BreakForSerie text that Convert.ToBoolean cannot parse is caught and becomes
                    // false, so one bad flag does not stop the integration from loading. An empty
                    // value keeps the default.
                    string breakSerie = x.FindChild("BreakForSerie").ValueOrDefault();
                    if (!string.IsNullOrEmpty(breakSerie)) 
                    {
                        try
                        {
                            espec.BreakForSerie = Convert.ToBoolean(breakSerie);
                        }
                        catch
                        {
                            espec.BreakForSerie = false;
                        }
                    }

                    // ListEspecification is keyed by Cnpj. Entries without a Cnpj are dropped, and
                    // when two entries share a Cnpj only the first one read is kept.
                    if (!string.IsNullOrEmpty(espec.Cnpj) && !integration.ListEspecification.ContainsKey(espec.Cnpj))
                        integration.ListEspecification.Add(espec.Cnpj, espec);
                }
            }

            XElement nodeAdditionalRepositories = fields.FindChild("additionalRepositories");
            // Uses the same null-only test as for definitionDestFile. XML without
            // additionalRepositories leaves the list as the constructor made it.
            if (!string.IsNullOrEmpty(nodeAdditionalRepositories != null ? nodeAdditionalRepositories.ToString() : null))
            {
                IEnumerable<XElement> repositories = nodeAdditionalRepositories.FindChildren("repository");
                foreach (XElement item in repositories)
                {
                    // Each repository element's text is appended in document order, and duplicates
                    // are kept.
                    integration.AdditionalRepositories.Add(item.Value);
                }
            }

            return integration;
        }

        /// <summary>
        /// Rebuilds a DatabaseIntegrationVO from the XML written by
        /// EncodeDatabaseIntegrationFields. The connection string, table name, file path and file
        /// type are copied directly. The provider name is mapped back to DBProviders, and encoding
        /// is parsed as an integer when it has a value. The return-integration flags use the same
        /// presence test as the default decoder.
        /// </summary>
        private DatabaseIntegrationVO DecodeDatabaseIntegrationFields(string xml)
        {
            XDocument doc = XDocument.Parse(xml);

            DatabaseIntegrationVO dtbIntegration = new DatabaseIntegrationVO();

            XElement fields = doc.FindElement("fields");

            // This text is used only by the IndexOf presence checks on the flags below.
            string strFields = fields.ToString();

            dtbIntegration.ConnectionString = fields.FindChild("connectionString").ValueOrDefault();
            dtbIntegration.TableName = fields.FindChild("tableName").ValueOrDefault();

            string provider = fields.FindChild("dataBaseProvider").ValueOrDefault();
            // The lowercase names must match the ones the encoder writes; for example, "sqlserver"
            // maps to DBProviders.SQLServer. An unknown or empty name matches no case and leaves
            // DataBaseProvider at the value object's default.
            switch (provider)
            {
                case "oracle":
                    dtbIntegration.DataBaseProvider = DBProviders.Oracle;
                    break;
                case "sqlserver":
                    dtbIntegration.DataBaseProvider = DBProviders.SQLServer;
                    break;
                case "db2":
                    dtbIntegration.DataBaseProvider = DBProviders.DB2;
                    break;
                case "informix":
                    dtbIntegration.DataBaseProvider = DBProviders.Informix;
                    break;
                case "mysql":
                    dtbIntegration.DataBaseProvider = DBProviders.MySql;
                    break;
            }

            // XML element names are case-sensitive. This reads "filepath" in lower case to match
            // the database encoder, while the default layout uses "filePath".
            dtbIntegration.FilePath = fields.FindChild("filepath").ValueOrDefault();
            dtbIntegration.TypeFile = fields.FindChild("typeFile").ValueOrDefault();

            string encoding = fields.FindChild("encoding").ValueOrDefault();

            // Encoding is stored as an integer; a non-numeric value throws FormatException from
            // Convert.ToInt32.
            if (!string.IsNullOrEmpty(encoding))
                dtbIntegration.Encoding = Convert.ToInt32(encoding);

            // Compatibilidade com versões anteriores. Dessa forma é garantido compatibilidade com atualizações 
            // de programa, onde o usuário possivelmente já tinha configurado uma integração e não se preocupou em reconfigura-la.
            dtbIntegration.RemoveTimeZone = strFields.IndexOf("removeTimeZone") != -1 ? Convert.ToBoolean(fields.FindChild("removeTimeZone").ValueOrDefault()) : dtbIntegration.RemoveTimeZone;
            // These flags follow the same rule as in the default decoder: a missing tag keeps the
            // default, and a present tag must parse as a boolean.
            dtbIntegration.IntegrateReturnSend = strFields.IndexOf("integrateReturnSend") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnSend").ValueOrDefault()) : dtbIntegration.IntegrateReturnSend;
            dtbIntegration.IntegrateReturnNullify = strFields.IndexOf("integrateReturnNullify") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnNullify").ValueOrDefault()) : dtbIntegration.IntegrateReturnNullify;
            dtbIntegration.IntegrateReturnDPEC = strFields.IndexOf("integrateReturnDPEC") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnDPEC").ValueOrDefault()) : dtbIntegration.IntegrateReturnDPEC;
            dtbIntegration.IntegrateReturnError = strFields.IndexOf("integrateReturnError") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnError").ValueOrDefault()) : dtbIntegration.IntegrateReturnError;
            dtbIntegration.IntegrateReturnProcEvent = strFields.IndexOf("integrateReturnProcEvent") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnProcEvent").ValueOrDefault()) : dtbIntegration.IntegrateReturnProcEvent;
            dtbIntegration.IntegrateReturnCancCut = strFields.IndexOf("integrateReturnCancCut") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnCancCut").ValueOrDefault()) : dtbIntegration.IntegrateReturnCancCut;
            dtbIntegration.IntegrateReturnConsDest = strFields.IndexOf("integrateReturnConsDest") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnConsDest").ValueOrDefault()) : dtbIntegration.IntegrateReturnConsDest;
            dtbIntegration.IntegrateReturnCancel = strFields.IndexOf("integrateReturnCancel") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnCancel").ValueOrDefault()) : dtbIntegration.IntegrateReturnCancel;
            dtbIntegration.IntegrateReturnPrint = strFields.IndexOf("integrateReturnPrint") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnPrint").ValueOrDefault()) : dtbIntegration.IntegrateReturnPrint;
            dtbIntegration.IntegrateReturnRelated = strFields.IndexOf("integrateReturnRelated") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnRelated").ValueOrDefault()) : dtbIntegration.IntegrateReturnRelated;
            dtbIntegration.IntegrateReturnEvent = strFields.IndexOf("integrateReturnEvent") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnEvent").ValueOrDefault()) : dtbIntegration.IntegrateReturnEvent;
            dtbIntegration.IntegrateReturnADe = strFields.IndexOf("integrateReturnADe") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnADe").ValueOrDefault()) : dtbIntegration.IntegrateReturnADe;
            dtbIntegration.IntegrateReturnEPEC = strFields.IndexOf("integrateReturnEPEC") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnEPEC").ValueOrDefault()) : dtbIntegration.IntegrateReturnEPEC;
            dtbIntegration.IntegrateReturnAuditorNFe = strFields.IndexOf("integrateReturnAuditorNFe") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnAuditorNFe").ValueOrDefault()) : dtbIntegration.IntegrateReturnAuditorNFe;
            dtbIntegration.IntegrateReturnDFe = strFields.IndexOf("integrateReturnDFe") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnDFe").ValueOrDefault()) : dtbIntegration.IntegrateReturnDFe;
            dtbIntegration.IntegrateReturnConsNaoEnc = strFields.IndexOf("integrateReturnConsNaoEnc") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnConsNaoEnc").ValueOrDefault()) : dtbIntegration.IntegrateReturnConsNaoEnc;
            dtbIntegration.IntegrateReturnBol = strFields.IndexOf("integrateReturnBol") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnBol").ValueOrDefault()) : dtbIntegration.IntegrateReturnBol;
            dtbIntegration.IntegrateReturnRecopi = strFields.IndexOf("integrateReturnRecopi") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnRecopi").ValueOrDefault()) : dtbIntegration.IntegrateReturnRecopi;
            dtbIntegration.IntegrateReturnPix = strFields.IndexOf("integrateReturnPix") != -1 ? Convert.ToBoolean(fields.FindChild("integrateReturnPix").ValueOrDefault()) : dtbIntegration.IntegrateReturnPix;
            // A missing schemaErrorIntegrationType becomes enum value 0 here as well.
            dtbIntegration.SchemaErrorIntegrationType = (SchemaErrorIntegrationType)(strFields.IndexOf("schemaErrorIntegrationType") != -1 ? Convert.ToInt32(fields.FindChild("schemaErrorIntegrationType").ValueOrDefault()) : 0);

            return dtbIntegration;
        }

        /// <summary>
        /// Serializes a DefaultIntegrationVO into the XML stored in XMLDATA. The output is a
        /// defaultIntegration root with a version attribute and one "fields" element that holds
        /// every setting as a child, followed by the nested additionalRepositories and
        /// definitionDestFile lists. Booleans are written with bool.ToString and enums as integers,
        /// which is what the decoder parses back. An element renamed here must be renamed in
        /// DecodeDefaultIntegrationFields as well, or stored settings stop loading.
        /// </summary>
        protected string EncodeDefaultIntegrationFields(DefaultIntegrationVO dflVO)
        {
            // The StringWriter collects the text that XmlTextWriter produces. WriteStartDocument
            // is never called, so no XML declaration is written.
            StringWriter writer = new StringWriter();

            XmlTextWriter xmltw = new XmlTextWriter(writer);
            // Indentation only changes the layout; the decoder finds elements by name.
            xmltw.Formatting = Formatting.Indented;

            xmltw.WriteStartElement("defaultIntegration");
            // The decoders in this class never read the version attribute; compatibility depends
            // on which elements are present.
            xmltw.WriteAttributeString("version", "15.0");

            xmltw.WriteStartElement("fields");
            xmltw.WriteElementString("filePath", dflVO.FilePath);
            xmltw.WriteElementString("fileType", dflVO.FileType);
            xmltw.WriteElementString("haveHierarchy", dflVO.HaveHierarchy.ToString());
            xmltw.WriteElementString("haveDigVal", dflVO.HaveDigVal.ToString());
            xmltw.WriteElementString("hyphenSeparator", dflVO.HyphenSeparator.ToString());

            xmltw.WriteElementString("patternFileNameEnv", dflVO.PatternFileNameEnv);
            xmltw.WriteElementString("patternFileNameCanc", dflVO.PatternFileNameCanc);
            xmltw.WriteElementString("patternFileNameInut", dflVO.PatternFileNameInut);
            xmltw.WriteElementString("patternFileNamePrint", dflVO.PatternFileNamePrint);
            xmltw.WriteElementString("patternFileNameDPEC", dflVO.PatternFileNameDPEC);
            xmltw.WriteElementString("patternFileNameEPEC", dflVO.PatternFileNameEPEC);
            xmltw.WriteElementString("patternFileNameError", dflVO.PatternFileNameError);
            xmltw.WriteElementString("patternFileNameRelated", dflVO.PatternFileNameRelated);
            xmltw.WriteElementString("patternFileNameCanc2", dflVO.PatternFileNameCanc2);
            xmltw.WriteElementString("patternFileNameEvent", dflVO.PatternFileNameEvent);
            xmltw.WriteElementString("patternFileNameProcEvent", dflVO.PatternFileNameProcEvent);
            xmltw.WriteElementString("patternFileNameADe", dflVO.PatternFileNameADe);
            xmltw.WriteElementString("patternFileNameDestConsult", dflVO.PatternFileNameDestConsult);
            xmltw.WriteElementString("patternFileNameAuditorNFe", dflVO.PatternFileNameAuditorNFe);
            xmltw.WriteElementString("patternFileNameDFe", dflVO.PatternFileNameDFe);
            xmltw.WriteElementString("patternFileNameConsNaoEnc", dflVO.PatternFileNameConsNaoEnc);
            xmltw.WriteElementString("patternFileNameBol", dflVO.PatternFileNameBol);
            xmltw.WriteElementString("patternFileNameRecopi", dflVO.PatternFileNameRecopi);
            xmltw.WriteElementString("patternFileNamePix", dflVO.PatternFileNamePix);

            xmltw.WriteElementString("removeTimeZone", dflVO.RemoveTimeZone.ToString());
            xmltw.WriteElementString("integrateReturnSend", dflVO.IntegrateReturnSend.ToString());
            xmltw.WriteElementString("integrateReturnNullify", dflVO.IntegrateReturnNullify.ToString());
            xmltw.WriteElementString("integrateReturnDPEC", dflVO.IntegrateReturnDPEC.ToString());
            xmltw.WriteElementString("integrateReturnError", dflVO.IntegrateReturnError.ToString());
            xmltw.WriteElementString("integrateReturnProcEvent", dflVO.IntegrateReturnProcEvent.ToString());
            xmltw.WriteElementString("integrateReturnCancCut", dflVO.IntegrateReturnCancCut.ToString());
            xmltw.WriteElementString("integrateReturnConsDest", dflVO.IntegrateReturnConsDest.ToString());
            xmltw.WriteElementString("integrateReturnCancel", dflVO.IntegrateReturnCancel.ToString());
            xmltw.WriteElementString("integrateReturnPrint", dflVO.IntegrateReturnPrint.ToString());
            xmltw.WriteElementString("integrateReturnRelated", dflVO.IntegrateReturnRelated.ToString());
            xmltw.WriteElementString("integrateReturnEvent", dflVO.IntegrateReturnEvent.ToString());
            xmltw.WriteElementString("integrateReturnADe", dflVO.IntegrateReturnADe.ToString());
            xmltw.WriteElementString("integrateReturnEPEC", dflVO.IntegrateReturnEPEC.ToString());
            xmltw.WriteElementString("integrateReturnAuditorNFe", dflVO.IntegrateReturnAuditorNFe.ToString());
            xmltw.WriteElementString("integrateReturnDFe", dflVO.IntegrateReturnDFe.ToString());
            xmltw.WriteElementString("integrateReturnConsNaoEnc", dflVO.IntegrateReturnConsNaoEnc.ToString());
            xmltw.WriteElementString("integrateReturnBol", dflVO.IntegrateReturnBol.ToString());
            xmltw.WriteElementString("integrateReturnRecopi", dflVO.IntegrateReturnRecopi.ToString());
            xmltw.WriteElementString("integrateReturnPix", dflVO.IntegrateReturnPix.ToString());
            // The decoders parse this text with Convert.ToInt32 and cast it to
            // SchemaErrorIntegrationType, so what is written here must be the enum's integer
            // value.
            xmltw.WriteElementString("schemaErrorIntegrationType", dflVO.SchemaErrorIntegrationType.GetHashCode().ToString());

            // The Format enum is written as its integer and cast back by the decoder, so
            // renumbering Format members would change the meaning of stored XML.
            xmltw.WriteElementString("encode", Convert.ToString((int)dflVO.Encode));

            // This element is written even when the list is empty; the decoder then finds it
            // present with no repository children.
            xmltw.WriteStartElement("additionalRepositories");
            foreach (string str in dflVO.AdditionalRepositories)
            {
                xmltw.WriteElementString("repository", str);
            }
            xmltw.WriteEndElement();

            // Especificação de destinação de arquivo
            xmltw.WriteStartElement("definitionDestFile");
            // Writes one "fields" element per dictionary value, in the dictionary's enumeration
            // order; decoding re-keys them by cnpj.
            foreach (EspecificationDestFileVO espec in dflVO.ListEspecification.Values)
            {
                xmltw.WriteStartElement("fields");
                xmltw.WriteElementString("cnpj", espec.Cnpj);
                xmltw.WriteElementString("search", espec.Search);
                xmltw.WriteElementString("RepositoryPath", espec.RepositoryPath);
                xmltw.WriteElementString("BreakForSerie", espec.BreakForSerie.ToString());
                xmltw.WriteEndElement();
            }
            xmltw.WriteEndElement();


            // These two calls close "fields" and then the root element. The inner lists were
            // closed above, so the nesting matches what the decoder reads.
            xmltw.WriteEndElement();
            xmltw.WriteEndElement();
            // Close flushes the XmlTextWriter into the StringWriter; calling writer.ToString
            // before this could return incomplete text.
            xmltw.Close();

            return writer.ToString();
        }

        /// <summary>
        /// Serializes a DatabaseIntegrationVO into a databaseIntegration root with its own version
        /// attribute and a single "fields" element. Unlike the default layout, it has no nested
        /// lists. The element names and provider names written here are the ones
        /// DecodeDatabaseIntegrationFields reads, so both methods must change together.
        /// </summary>
        protected string EncodeDatabaseIntegrationFields(DatabaseIntegrationVO dtbVO)
        {
            StringWriter writer = new StringWriter();

            XmlTextWriter xmltw = new XmlTextWriter(writer);
            xmltw.Formatting = Formatting.Indented;

            xmltw.WriteStartElement("databaseIntegration");
            xmltw.WriteAttributeString("version", "4.0");

            xmltw.WriteStartElement("fields");

            // A DataBaseProvider outside the five cases leaves provider empty. The decoder then
            // matches no name and keeps its default provider.
            string provider = string.Empty;
            switch (dtbVO.DataBaseProvider)
            {
                case DBProviders.Oracle:
                    provider = "oracle";
                    break;
                case DBProviders.SQLServer:
                    provider = "sqlserver";
                    break;
                case DBProviders.DB2:
                    provider = "db2";
                    break;
                case DBProviders.Informix:
                    provider = "informix";
                    break;
                case DBProviders.MySql:
                    provider = "mysql";
                    break;
            }
            
            xmltw.WriteElementString("connectionString", dtbVO.ConnectionString);
            xmltw.WriteElementString("tableName", dtbVO.TableName);
            xmltw.WriteElementString("dataBaseProvider", provider);
            xmltw.WriteElementString("filepath", dtbVO.FilePath);
            xmltw.WriteElementString("typeFile", dtbVO.TypeFile);
            // Encoding is written in decimal, and the decoder reads it back with Convert.ToInt32.
            xmltw.WriteElementString("encoding", dtbVO.Encoding.ToString());
            xmltw.WriteElementString("removeTimeZone", dtbVO.RemoveTimeZone.ToString());
            xmltw.WriteElementString("integrateReturnSend", dtbVO.IntegrateReturnSend.ToString());
            xmltw.WriteElementString("integrateReturnNullify", dtbVO.IntegrateReturnNullify.ToString());
            xmltw.WriteElementString("integrateReturnDPEC", dtbVO.IntegrateReturnDPEC.ToString());
            xmltw.WriteElementString("integrateReturnError", dtbVO.IntegrateReturnError.ToString());
            xmltw.WriteElementString("integrateReturnProcEvent", dtbVO.IntegrateReturnProcEvent.ToString());
            xmltw.WriteElementString("integrateReturnCancCut", dtbVO.IntegrateReturnCancCut.ToString());
            xmltw.WriteElementString("integrateReturnConsDest", dtbVO.IntegrateReturnConsDest.ToString());
            xmltw.WriteElementString("integrateReturnCancel", dtbVO.IntegrateReturnCancel.ToString());
            xmltw.WriteElementString("integrateReturnPrint", dtbVO.IntegrateReturnPrint.ToString());
            xmltw.WriteElementString("integrateReturnRelated", dtbVO.IntegrateReturnRelated.ToString());
            xmltw.WriteElementString("integrateReturnEvent", dtbVO.IntegrateReturnEvent.ToString());
            xmltw.WriteElementString("integrateReturnADe", dtbVO.IntegrateReturnADe.ToString());
            xmltw.WriteElementString("integrateReturnEPEC", dtbVO.IntegrateReturnEPEC.ToString());
            xmltw.WriteElementString("integrateReturnAuditorNFe", dtbVO.IntegrateReturnAuditorNFe.ToString());
            xmltw.WriteElementString("integrateReturnDFe", dtbVO.IntegrateReturnDFe.ToString());
            xmltw.WriteElementString("integrateReturnConsNaoEnc", dtbVO.IntegrateReturnConsNaoEnc.ToString());
            xmltw.WriteElementString("integrateReturnBol", dtbVO.IntegrateReturnBol.ToString());
            xmltw.WriteElementString("integrateReturnRecopi", dtbVO.IntegrateReturnRecopi.ToString());
            xmltw.WriteElementString("integrateReturnPix", dtbVO.IntegrateReturnPix.ToString());
            // The decoder casts this number straight back to SchemaErrorIntegrationType, so it
            // must be the enum's integer value.
            xmltw.WriteElementString("schemaErrorIntegrationType", dtbVO.SchemaErrorIntegrationType.GetHashCode().ToString());

            xmltw.WriteEndElement();
            xmltw.WriteEndElement();
            // Close flushes pending output into the StringWriter before its text is returned.
            xmltw.Close();

            return writer.ToString();
        }
    }
}
