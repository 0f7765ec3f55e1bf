/*
 * Runs named data-migration steps inside a connection and transaction supplied by the caller. One
 * entry point picks a step from a flag; the other picks a step from the first element of a
 * parameter list, or treats that element as a parameterized SQL template. Most steps read rows
 * into a DataTable, change the XML text they hold, and write each row back with a parameterized
 * UPDATE on the same transaction. Several steps catch every exception and write an event-log
 * entry, so their failures do not reach the caller; UpdateNFeFormatFieldsIbsCbs logs and then
 * rethrows. Parameters are always built with the Informix provider.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;

using IBM.Data.Informix;

using JalvaTec.Core.DAL;
using JalvaTec.Core.DAL.Informix;
using JalvaTec.eForms.UpdateDatabase.Business.Utils;

namespace JalvaTec.eForms.UpdateDatabase.Business.Core
{
    /// <summary>
    /// Stateless: every method works only on the connection and transaction passed in.
    /// </summary>
    public static class EFormsUpdateMethods
    {
        /// <summary>
        /// Only the "UpdateConfigAutomaticReprocessing" flag does anything; any other flag,
        /// including null, returns without touching the database.
        /// </summary>
        public static void ExecuteEformsUpdateMethods(string flag, IDbConnection conn, IDbTransaction trans)
        {
            if (flag == "UpdateConfigAutomaticReprocessing")
            {
                UpdateConfigAutomaticReprocessing(conn, trans);
            }
        }

        /// <summary>
        /// Método que adiciona informações em TBPARAMETERS para o Reprocessamento Automático
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="trans"></param>
        private static void UpdateConfigAutomaticReprocessing(IDbConnection conn, IDbTransaction trans)
        {
            // Any exception in this step is caught below and only logged, so the caller's update
            // continues.
            try
            {
                string queryParameters = "SELECT PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = 7";
                string queryUpdateParameters = "UPDATE TBPARAMETERS SET PARAMETERSXML = {0} WHERE TYPE = 1";

                DataTable dataTableParameters = new DataTable();
                IDbCommand cmd = conn.CreateCommand();
                cmd.Transaction = trans;
                cmd.CommandText = queryParameters;
                IDataReader drParameters = cmd.ExecuteReader();
                dataTableParameters.Load(drParameters);
                // With an existing TYPE 7 row, only its XML is merged; otherwise a complete
                // default document is inserted.
                if (dataTableParameters.Rows.Count > 0)
                {
                    XDocument doc = XDocument.Parse(Convert.ToString(dataTableParameters.Rows[0]["PARAMETERSXML"]));
                    XElement elementAutReprocessRejectedDoc = doc.FindElement("AutReprocessRejectedDoc");
                    // The flag is compared in lower case, so "True" counts as already enabled.
                    // Attempts and interval are forced to 3 and 1 only when the flag was off,
                    // which keeps values a user set while the feature was on.
                    if (elementAutReprocessRejectedDoc.Value.ToLower() != "true")
                    {
                        doc.FindElement("NumberOfAttempts").Value = "3";
                        doc.FindElement("TimeBetweenAttempts").Value = "1";
                        elementAutReprocessRejectedDoc.Value = "true";
                    }

                    XElement elementEntryCStatReject = doc.FindElement("EntryCStatReject");
                    var valuesToAdd = elementEntryCStatReject.Value;

                    // The current list is split on commas and only missing codes are appended,
                    // keeping the existing order; for example, "108,200" becomes
                    // "108,200,109,296,526,656,999". Running it again adds nothing.
                    var atualLista = valuesToAdd.Split(',').ToList();
                    // Matching is exact string comparison, so an entry with spaces, such as "
                    // 109", does not count as present.
                    var newValues = new List<string>() { "108", "109", "296", "526", "656", "999" }.Where(x => !atualLista.Contains(x)).ToList();
                    newValues.ForEach(y =>
                    {
                        atualLista.Add(y);
                    });

                    elementEntryCStatReject.Value =  String.Join(",", atualLista);

                    // The XML is placed inside a SQL string literal, so single quotes are doubled
                    // to keep the literal intact.
                    queryUpdateParameters = "UPDATE TBPARAMETERS SET PARAMETERSXML = '" + doc.ToString().Replace("'", "''") + "' WHERE TYPE = 7";

                    DataBaseHelper.ExecuteNonQuery(conn, trans, CommandType.Text, queryUpdateParameters);
                }
                else
                {
                    // The default document carries the same attempts (3), interval (1) and
                    // rejection codes as the merge branch, so both paths end with equal settings.
                    string sql = "INSERT INTO TBPARAMETERS (TYPE, PARAMETERSXML) VALUES (7, '<ConfigAutomaticReprocessingVO>" +
                                "    <SyncPendingEPEC>false</SyncPendingEPEC>" +
                                "    <NumberOfAttemptsEPEC>0</NumberOfAttemptsEPEC>" +
                                "    <TimeBetweenAttemptsEPEC>0</TimeBetweenAttemptsEPEC>" +
                                "    <AutReprocessRejectedDoc>true</AutReprocessRejectedDoc>" +
                                "    <NumberOfAttempts>3</NumberOfAttempts>" +
                                "    <TimeBetweenAttempts>1</TimeBetweenAttempts>" +
                                "    <OutputCStatReject />" +
                                "    <EntryCStatReject>108,109,296,526,656,999</EntryCStatReject>" +
                                "  </ConfigAutomaticReprocessingVO>')";

                    DataBaseHelper.ExecuteScalar(conn, trans, CommandType.Text, sql);
                }
            }
            catch (Exception)
            {
                // Any failure, including a missing element in the stored XML, ends up here and is
                // only logged.
                EventLog.WriteEntry("JalvaTec eForms UpdateDataBase", $@"Não foi necessário executar o comando UpdateConfigAutomaticReprocessing", EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// parameters[0] chooses a named step; any name not listed is treated as a SQL template
        /// with name=value parameters after it.
        /// </summary>
        public static void ExecuteInformixComplexStatement(List<string> parameters, IDbConnection conn, IDbTransaction trans)
        {
            // Obtém o código do método a ser executado   
            string method = parameters[0];
            switch (method)
            {
                case "AddLastInteractionColumnToMetadata":
                    AddLastInteractionColumnToMetadata(conn, trans);
                    break;
                case "UpdateFlagHandleResentDocumentAsStatusFinalIntegration":
                    UpdateFlagHandleResentDocumentAsStatusFinalIntegration(conn, trans);
                    break;
                case "UpdateB2BConfigParameters":
                    UpdateB2BConfigParameters(conn, trans);
                    break;
                case "UpdateNFeFormatFieldsIbsCbs":
                    UpdateNFeFormatFieldsIbsCbs(conn, trans);
                    break;
                case "UpdateNFeFormatFields4800":
                    UpdateNFeFormatFields4800(conn, trans);
                    break;
                case "UpdateSimplifiedHeader":
                    UpdateSimplifiedHeader(conn, trans);
                    break;
                // Runs parameters[1] as raw SQL and ignores any error, for statements that may
                // already have been applied.
                case "TryToExecute":
                    try
                    {
                        DataBaseHelper.ExecuteNonQuery(conn, trans, CommandType.Text, parameters[1]);
                    }
                    catch (Exception)
                    {
                    }
                    break;
                default:
                    // "{0}" in the template becomes the "@" parameter prefix; for example, "UPDATE
                    // T SET A = {0}A" becomes "UPDATE T SET A = @A".
                    string query = String.Format(parameters[0], "@");
                    // The caller's list loses its first element, so what remains are only the
                    // parameter entries.
                    parameters.RemoveAt(0);

                    DataBaseParameters dbParameters = new DataBaseParameters(new InformixProvider());
                    foreach (string param in parameters)
                    {
                        // Each entry is split at its first "=": "NAME=a=b" gives name "NAME" and
                        // value "a=b". An entry without "=" uses the whole text as both name and
                        // value. Values are always passed as strings.
                        var parameterElement = param.Split('=')[0];
                        var parameterValue = param.Substring(param.IndexOf("=") + 1);
                        dbParameters.Add(parameterElement, parameterValue);
                    }

                    DataBaseHelper.ExecuteNonQuery(conn, trans, CommandType.Text, query, dbParameters, false);
                    break;
            }
        }

        /// <summary>
        /// Adds a LASTINTERACTION search field to the metadata XML of every TBCOLDCONNECTION row
        /// that lacks it. No exception is caught here.
        /// </summary>
        private static void AddLastInteractionColumnToMetadata(IDbConnection conn, IDbTransaction trans)
        {
            string selectQuery = "SELECT ID, METADATAFILE FROM TBCOLDCONNECTION";
            string updateQuery = "UPDATE TBCOLDCONNECTION SET METADATAFILE = @METADATAFILE WHERE ID = @ID";
            DataTable dataTable = new DataTable();

            IDbCommand cmd = conn.CreateCommand();
            cmd.Transaction = trans;
            cmd.CommandText = selectQuery;
            IfxDataReader drTable = cmd.ExecuteReader() as IfxDataReader;
            // All rows are read into memory before any update, so the reader is finished before
            // updates run on the same connection.
            dataTable.Load(drTable);
            
            if (dataTable.Rows.Count == 0)
                return;

            foreach (DataRow row in dataTable.Rows)
            {
                long protocoloAplicacao = Convert.ToInt64(row["ID"]);
                // The Contains check below makes the step safe to rerun, since rows that already
                // mention LASTINTERACTION anywhere are skipped.
                string xmlMetadata = Convert.ToString(row["METADATAFILE"]);

                // Verificar se no XML metadata ainda não possui essa informação referente a LASTINTERACTION
                if (!xmlMetadata.Contains("LASTINTERACTION"))
                {
                    //  Processo de concatenar no XML de metadata a informação relativa a LASTINTERACTION
                    xmlMetadata = xmlMetadata.Replace("</fields>", @"<search name=""LASTINTERACTION"" databasename=""LASTINTERACTION"" isidentifier=""false"" allowable=""false"" fieldkind=""datetime"" size=""10"" inputformat=""dd/MM/yyyy HH:mm:ss"" databaseformat=""dd/MM/yyyy HH:mm:ss"" description=""Última iteração"" visible=""true"" required=""false"" searchtype=""0"">
                                        <range middlelabel=""até"" operationfield=""false"" primarylabel=""Última iteração"" size=""10""/>
                                        </search></fields>");

                    //  Atualizar o banco de dados com o XML gerado acima
                    var parameters = new DataBaseParameters(new InformixProvider());
                    // A row with no "</fields>" tag is still written back, but its text is
                    // unchanged.
                    parameters.Add("METADATAFILE", xmlMetadata);
                    parameters.Add("ID", protocoloAplicacao);

                    DataBaseHelper.ExecuteNonQuery(conn, trans, CommandType.Text, updateQuery, parameters, false);
                }
            }
        }

        /// <summary>
        /// Sets HandleResentDocumentAsStatusFinalIntegration to True in the CONFIGXML of every
        /// TBNDDJOB row.
        /// </summary>
        private static void UpdateFlagHandleResentDocumentAsStatusFinalIntegration(IDbConnection conn, IDbTransaction trans)
        {
            string selectQuery = "SELECT ID, CONFIGXML FROM TBNDDJOB";
            string updateQuery = "UPDATE TBNDDJOB SET CONFIGXML = @CONFIGXML WHERE ID = @ID";
            DataTable dataTable = new DataTable();

            IDbCommand cmd = conn.CreateCommand();
            cmd.Transaction = trans;
            cmd.CommandText = selectQuery;
            IfxDataReader drTable = cmd.ExecuteReader() as IfxDataReader;
            dataTable.Load(drTable);

            if (dataTable.Rows.Count == 0)
                return;

            foreach (DataRow row in dataTable.Rows)
            {
                long id = Convert.ToInt64(row["ID"]);
                string xmlConfig = Convert.ToString(row["CONFIGXML"]);

                // Any existing flag, written exactly as "True" or "False", is removed first, so
                // the single True added next does not create a duplicate; a second run gives the
                // same text.
                xmlConfig = xmlConfig.Replace("<HandleResentDocumentAsStatusFinalIntegration>False</HandleResentDocumentAsStatusFinalIntegration>", string.Empty);
                xmlConfig = xmlConfig.Replace("<HandleResentDocumentAsStatusFinalIntegration>True</HandleResentDocumentAsStatusFinalIntegration>", string.Empty);

                //  Processo de concatenar no XML de configuração a flag HandleResentDocumentAsStatusFinalIntegration
                xmlConfig = xmlConfig.Replace("</fields>", "<HandleResentDocumentAsStatusFinalIntegration>True</HandleResentDocumentAsStatusFinalIntegration></fields>");

                //  Atualizar o banco de dados com o XML gerado acima
                var parameters = new DataBaseParameters(new InformixProvider());
                parameters.Add("CONFIGXML", xmlConfig);
                parameters.Add("ID", id);

                // Every row is written back, even when it has no "</fields>" tag and nothing
                // changed.
                DataBaseHelper.ExecuteNonQuery(conn, trans, CommandType.Text, updateQuery, parameters, false);
            }
        }

        /// <summary>
        /// Multiplies B2BErrorIntervalAttempt in the TYPE 1 parameters by 60; a failure, such as a
        /// non-integer value, is only logged.
        /// </summary>
        private static void UpdateB2BConfigParameters(IDbConnection conn, IDbTransaction trans)
        {
            try
            {
                string queryParameters = "SELECT PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = 1";
                string queryUpdateParameters = "UPDATE TBPARAMETERS SET PARAMETERSXML = @PARAMETERSXML WHERE TYPE = 1";

                DataTable dataTableParameters = new DataTable();
                IDbCommand cmd = conn.CreateCommand();
                cmd.Transaction = trans;
                cmd.CommandText = queryParameters;
                IfxDataReader drParameters = cmd.ExecuteReader() as IfxDataReader;
                dataTableParameters.Load(drParameters);
                if (dataTableParameters.Rows.Count > 0)
                {
                    string xmlParameters = Convert.ToString(dataTableParameters.Rows[0]["PARAMETERSXML"]);
                    XDocument doc = XDocument.Parse(xmlParameters);
                    XElement elementB2BErrorIntervalAttempt = doc.FindElement("B2BErrorIntervalAttempt");
                    // Each call multiplies again: 5 becomes 300, and a second run would turn 300
                    // into 18000.
                    elementB2BErrorIntervalAttempt.Value = (Convert.ToInt32(elementB2BErrorIntervalAttempt.Value)*60).ToString();
                    xmlParameters = doc.ToString();

                    var parameters = new DataBaseParameters(new InformixProvider());
                    parameters.Add("PARAMETERSXML", xmlParameters);
                    
                    DataBaseHelper.ExecuteNonQuery(conn, trans, CommandType.Text, queryUpdateParameters, parameters, false);
                }
            }
            catch (Exception)
            {
                // The failure is logged at Information level and the exception is not passed to
                // the caller.
                EventLog.WriteEntry("JalvaTec eForms UpdateDataBase", $@"Não foi necessário executar o comando UpdateB2BConfigParameters", EventLogEntryType.Information);
            }
        }
        
        /// <summary>
        /// Appends a vUnTrib field before "&lt;/formatFields&gt;" in every TYPE 0 TBFORMATFIELDS
        /// row, without checking for an existing vUnTrib entry.
        /// </summary>
        private static void UpdateNFeFormatFields4800(IDbConnection conn, IDbTransaction trans)
        {
            try
            {
                string selectQuery = "SELECT ID, XML FROM TBFORMATFIELDS WHERE TYPE = 0";
                string updateQuery = "UPDATE TBFORMATFIELDS SET XML = @XML WHERE ID = @ID";
                DataTable dataTable = new DataTable();

                IDbCommand cmd = conn.CreateCommand();
                cmd.Transaction = trans;
                cmd.CommandText = selectQuery;
                IfxDataReader drTable = cmd.ExecuteReader() as IfxDataReader;
                dataTable.Load(drTable);

                foreach (DataRow row in dataTable.Rows)
                {
                    long id = Convert.ToInt64(row["ID"]);
                    string xmlFormatField = row["XML"].ToString();

                    // Rows without "</formatFields>" keep their text, but the UPDATE still runs
                    // for them.
                    xmlFormatField = xmlFormatField.Replace("</formatFields>", @"<field><name>vUnTrib</name><description>Valor unitário de tributação do produto</description><formatType>2</formatType><comma>True</comma><separator>True</separator></field></formatFields>");

                    var parameters = new DataBaseParameters(new InformixProvider());
                    parameters.Add("XML", xmlFormatField);
                    parameters.Add("ID", id);

                    DataBaseHelper.ExecuteNonQuery(conn, trans, CommandType.Text, updateQuery, parameters, false);
                }
            }
            catch (Exception)
            {
                EventLog.WriteEntry("JalvaTec eForms UpdateDataBase", $@"Não foi necessário executar o comando UpdateNFeFormatFields4800", EventLogEntryType.Information);
            }
        }

        /// <summary>
        /// Adds a fixed block of 32 IBS/CBS-related field definitions to every TYPE 0 format-field
        /// XML, and renames the "Valor da BC do ICMS" description.
        /// </summary>
        private static void UpdateNFeFormatFieldsIbsCbs(IDbConnection conn, IDbTransaction trans)
        {
            try
            {
                // {0} is the field name, {1} the description and {2} the format type; for example,
                // vCBS gives "<field><name>vCBS</name><description>Valor da
                // CBS</description><formatType>2</formatType>..." with comma and separator fixed
                // to True.
                const string FORMAT_STRING = "<field><name>{0}</name><description>{1}</description><formatType>{2}</formatType><comma>True</comma><separator>True</separator></field>";
                string selectQuery = "SELECT ID, XML FROM TBFORMATFIELDS WHERE TYPE = 0";
                string updateQuery = "UPDATE TBFORMATFIELDS SET XML = @XML WHERE ID = @ID";

                // The order here is the order the fields appear in the XML. vICMSRet is last, and
                // its presence is used below to tell that the block was already added.
                var fieldsList = new[] {
                    new FormatField("vCBS", "Valor da CBS", 2),
                    new FormatField("vIBSUF", "Valor do IBS UF", 2),
                    new FormatField("vIBSMun", "Valor do IBS Município", 2),
                    new FormatField("vIS", "Valor do Imposto Seletivo", 2),
                    new FormatField("vIBSMono", "Valor do IBS Monofásico", 2),
                    new FormatField("vCBSMono", "Valor da CBS Monofásica", 2),
                    new FormatField("vIBSMonoReten", "Valor do IBS Monofásico por Retenção", 2),
                    new FormatField("vCBSMonoReten", "Valor da CBS Monofásica por Retenção", 2),
                    new FormatField("cClassTrib", "Classificação Tributária do IBS/CBS", -1),
                    new FormatField("vBC", "Valor da Base de Cálculo", 2),
                    new FormatField("pIBSUF", "Alíquota IBS UF", 2),
                    new FormatField("pAliqEfet", "Alíquota efetiva IBS UF ou IBS Município ou CBS, conforme o grupo informado", 2),
                    new FormatField("pIBSMun", "Alíquota IBS Município", 2),
                    new FormatField("pCBS", "Alíquota CBS", 2),
                    new FormatField("vBCIS", "Base de Cálculo do Imposto Seletivo", 2),
                    new FormatField("pIS", "Alíquota do Imposto Seletivo", 2),
                    new FormatField("CRT", "Código do Regime Tributário", -1),
                    new FormatField("vFCPST", "Valor do FCP retido por ST", 2),
                    new FormatField("vICMSUFDest", "Valor do DIFAL na UF de destino", 2),
                    new FormatField("vFCPUFDest", "Valor do FCP na UF de destino", 2),
                    new FormatField("qBCMono", "Base de Cálculo em quantidade do ICMS monofásico", 2),
                    new FormatField("vICMSMono", "Valor do ICMS monofásico", 2),
                    new FormatField("qBCMonoReten", "Base de Cálculo em quantidade do ICMS monofásico por retenção", 2),
                    new FormatField("vICMSMonoReten", "Valor do ICMS monofásico por retenção", 2),
                    new FormatField("IM", "Inscrição Municipal", -1),
                    new FormatField("vNFTot", "Valor Total da NF considerando os impostos por fora IBS, CBS e IS", 2),
                    new FormatField("vOrig", "Valor original da fatura", 2),
                    new FormatField("vLiq", "Valor líquido da fatura", 2),
                    new FormatField("vFCP", "Valor do FCP", 2),
                    new FormatField("vBCRet", "BC da Retenção do ICMS", 2),
                    new FormatField("pICMSRet", "Alíquota da Retenção", 2),
                    new FormatField("vICMSRet", "Valor do ICMS Retido", 2)
                };

                // The block is built once and reused for every row.
                var addedFormatFields = new System.Text.StringBuilder();
                foreach (var field in fieldsList)
                {
                    addedFormatFields.Append(string.Format(FORMAT_STRING, field.Name, field.Description, field.FormatType));
                }

                var dataTable = new DataTable();
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    cmd.Transaction = trans;
                    cmd.CommandText = selectQuery;
                    using (IDataReader dr = cmd.ExecuteReader())
                    {
                        dataTable.Load(dr);
                    }
                }

                foreach (DataRow row in dataTable.Rows)
                {
                    long id = Convert.ToInt64(row["ID"]);
                    string xmlFormatField = Convert.ToString(row["XML"]);
                    string newXmlFormatField = xmlFormatField;
                    // Rows without a "</formatFields>" tag are skipped completely and are not
                    // written back.
                    if (newXmlFormatField.Contains("</formatFields>"))
                    {
                        // The description rename is applied on every run; once renamed, the old
                        // text is gone, so later runs find nothing to replace.
                        newXmlFormatField = newXmlFormatField.Replace("Valor da BC do ICMS", "Base de Cálculo do IBS/CBS ou do ISSQN, conforme o grupo informado");
                        // The block is inserted only when no field named vICMSRet exists, which
                        // keeps reruns from adding the block twice.
                        if (!newXmlFormatField.Contains("<name>vICMSRet</name>"))
                        {
                            newXmlFormatField = newXmlFormatField.Replace("</formatFields>", addedFormatFields.ToString() + "</formatFields>");
                        }

                        // Only rows whose text actually changed are written back.
                        if (newXmlFormatField != xmlFormatField)
                        {
                            var parameters = new DataBaseParameters(new InformixProvider());
                            parameters.Add("XML", newXmlFormatField);
                            parameters.Add("ID", id);
                            DataBaseHelper.ExecuteNonQuery(conn, trans, CommandType.Text, updateQuery, parameters, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the other steps, this one logs the full exception and rethrows it, so the
                // caller sees the failure.
                EventLog.WriteEntry("JalvaTec eForms UpdateDataBase", $"Erro ao executar o comando UpdateNFeFormatFieldsIbsCbs. Detalhes: {ex}", EventLogEntryType.Error);
                throw;
            }
        }

        /// <summary>
        /// Switches SimplifiedHeader to True in the CONFIGXML of TBNDDJOB rows with KIND 1 or 4; a
        /// failure is only logged.
        /// </summary>
        private static void UpdateSimplifiedHeader(IDbConnection conn, IDbTransaction trans)
        {
            try
            {
                string selectQuery = "SELECT ID, CONFIGXML FROM TBNDDJOB WHERE KIND IN (1, 4)";
                string updateQuery = "UPDATE TBNDDJOB SET CONFIGXML = @CONFIGXML WHERE ID = @ID";
                DataTable dataTable = new DataTable();

                IDbCommand cmd = conn.CreateCommand();
                cmd.Transaction = trans;
                cmd.CommandText = selectQuery;
                IfxDataReader drTable = cmd.ExecuteReader() as IfxDataReader;
                dataTable.Load(drTable);

                foreach (DataRow row in dataTable.Rows)
                {
                    long id = Convert.ToInt64(row["ID"]);
                    string xmlConfig = row["CONFIGXML"].ToString();

                    // The match ignores case, so "<simplifiedheader>false</simplifiedheader>" is
                    // also replaced; rows without the element keep their text.
                    xmlConfig = System.Text.RegularExpressions.Regex.Replace(xmlConfig, "<SimplifiedHeader>False</SimplifiedHeader>", "<SimplifiedHeader>True</SimplifiedHeader>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                    var parameters = new DataBaseParameters(new InformixProvider());
                    parameters.Add("CONFIGXML", xmlConfig);
                    parameters.Add("ID", id);

                    // Every selected row is written back, whether or not the replacement changed
                    // it.
                    DataBaseHelper.ExecuteNonQuery(conn, trans, CommandType.Text, updateQuery, parameters, false);
                }
            }
            catch (Exception)
            {
                EventLog.WriteEntry("JalvaTec eForms UpdateDataBase", $@"Não foi necessário executar o comando UpdateSimplifiedHeader", EventLogEntryType.Information);
            }
        }
        /// <summary>
        /// Read-only value holding a field name, description and format type, used only to fill
        /// FORMAT_STRING.
        /// </summary>
        private struct FormatField
        {
            public string Name { get; }
            public string Description { get; }
            public int FormatType { get; }
            public FormatField(string name, string description, int formatType)
            {
                Name = name;
                Description = description;
                FormatType = formatType;
            }
        }
    }
}
