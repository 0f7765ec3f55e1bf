/*
 * Declares, for one database connection, the tables and indexes that are expected to exist. Each
 * DataTableVO carries the serialized connection and a list of DataTableIndexVO, and each index
 * holds its column names and the script that creates it. The constructor sets IsSQLServer,
 * serializes the connection and creates Tables, then calls the Add methods in a fixed order. Each
 * Add method here reads IsSQLServer to choose between a SQL Server script and a generic CREATE
 * INDEX script, and appends its table to Tables last. On SQL Server an index's Columns also holds
 * its included columns, so the list length depends on the provider.
 */
using System.Collections.Generic;
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.Business.IndexTool
{
    public partial class DataTableBuild
    {
        /// <summary>
        /// Registers TBDOCNUMBERFAILURE with four indexes. On SQL Server each index's Columns lists
        /// the key columns followed by the INCLUDE columns, all with IsInclude left false.
        /// Elsewhere only the key columns are listed, because those scripts have no INCLUDE clause.
        /// </summary>
        private void AddTBDocNumberFailure(string connectionXml)
        {
            DataTableVO table = new DataTableVO("TBDOCNUMBERFAILURE", connectionXml);
            // One index variable is reused for all four indexes. Each index must be added to
            // table.Indexs before the variable is reassigned, or it is dropped without being
            // registered.
            DataTableIndexVO index = new DataTableIndexVO("FK_TBDOCNUMBERFAILURE_1");

            // STATISTICSID is the whole key on both providers, so Columns is the same whichever
            // script is chosen below.
            index.Columns.Add(new DataTableColumnVO("STATISTICSID"));

            if (IsSQLServer)
            {
                // [DB_SCHEMA] is a placeholder that ExecuteScript turns into [DBO] before running.
                // This index goes to the eFormsData filegroup with fill factor 85. The later ones
                // go on PRIMARY and set no fill factor, so the server default applies to them.
                index.ScriptCreate = "CREATE NONCLUSTERED INDEX [FK_TBDOCNUMBERFAILURE_1] ON [DB_SCHEMA].[TBDOCNUMBERFAILURE] \r\n                                        (\r\n\t                                        [STATISTICSID] ASC\r\n                                        )\r\n                                        WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 85) ON [eFormsData]";
            }
            else
            {
                // The generic script names no schema, options or filegroup, so the target
                // database's own defaults apply.
                index.ScriptCreate = "CREATE INDEX FK_TBDOCNUMBERFAILURE_1 ON TBDOCNUMBERFAILURE(STATISTICSID)";
            }

            table.Indexs.Add(index);

            // IX_TBDOCNUMBERFAILURE_1
            index = new DataTableIndexVO("IX_TBDOCNUMBERFAILURE_1");
            // Key column order here matches the script. VERIFYDATE is descending in the script,
            // but DataTableColumnVO holds no sort order, so a direction mismatch cannot show up
            // through these objects.
            index.Columns.Add(new DataTableColumnVO("CNPJBASE"));
            index.Columns.Add(new DataTableColumnVO("CNPJORDEM"));
            index.Columns.Add(new DataTableColumnVO("CNPJDV"));
            index.Columns.Add(new DataTableColumnVO("SERIE"));
            index.Columns.Add(new DataTableColumnVO("VERIFYDATE"));

            // The five entries added so far are the key on every provider. Only this branch
            // appends further columns after them, so the key columns always come first in the
            // list.
            if (IsSQLServer)
            {
                // These ten mirror the INCLUDE list of the script below. Keep the two in step when
                // either changes.
                index.Columns.Add(new DataTableColumnVO("ID"));
                index.Columns.Add(new DataTableColumnVO("CNPJSTR"));
                index.Columns.Add(new DataTableColumnVO("DOCUMENTNUMBER"));
                index.Columns.Add(new DataTableColumnVO("DOCUMENTKEY"));
                index.Columns.Add(new DataTableColumnVO("EMISSIONDATE"));
                index.Columns.Add(new DataTableColumnVO("EMISSIONTYPE"));
                index.Columns.Add(new DataTableColumnVO("CSTAT"));
                // STATISTICSID is the key of FK_TBDOCNUMBERFAILURE_1. Here it is only an included
                // column, so it adds no key order.
                index.Columns.Add(new DataTableColumnVO("STATISTICSID"));
                index.Columns.Add(new DataTableColumnVO("MODEL"));
                index.Columns.Add(new DataTableColumnVO("STATUS"));

                // The script starts with a line break, which SQL Server ignores as leading
                // whitespace.
                index.ScriptCreate = "\r\nCREATE NONCLUSTERED INDEX [IX_TBDOCNUMBERFAILURE_1] ON [DBO].[TBDOCNUMBERFAILURE](\r\n                                                          [CNPJBASE] ASC,\r\n                                                          [CNPJORDEM] ASC,\r\n                                                          [CNPJDV] ASC,\r\n                                                          [SERIE] ASC,\r\n                                                          [VERIFYDATE] DESC)\r\n                                                   INCLUDE(\r\n                                                           [ID],\r\n                                                           [CNPJSTR],\r\n                                                           [DOCUMENTNUMBER],\r\n                                                           [DOCUMENTKEY],\r\n                                                           [EMISSIONDATE],\r\n                                                           [EMISSIONTYPE],\r\n                                                           [CSTAT],\r\n                                                           [STATISTICSID],\r\n                                                           [MODEL],\r\n                                                           [STATUS])\r\n                                                   WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF,\r\n                                                        DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            }
            else
            {
                // There is no INCLUDE here, so on other databases the index holds only the five
                // key columns above. VERIFYDATE DESC is kept.
                index.ScriptCreate = "CREATE INDEX IX_TBDOCNUMBERFAILURE_1 ON TBDOCNUMBERFAILURE (CNPJBASE, CNPJORDEM, CNPJDV, SERIE, VERIFYDATE DESC)";
            }

            // On SQL Server this index's Columns ends with fifteen entries, five key and ten
            // included. Elsewhere it has the five key columns only.
            table.Indexs.Add(index);

            // IX_TBDOCNUMBERFAILURE_2
            index = new DataTableIndexVO("IX_TBDOCNUMBERFAILURE_2");
            // The first four key columns match IX_TBDOCNUMBERFAILURE_1, and DOCUMENTNUMBER and
            // MODEL take the place of VERIFYDATE. Both scripts sort every key column ascending.
            index.Columns.Add(new DataTableColumnVO("CNPJBASE"));
            index.Columns.Add(new DataTableColumnVO("CNPJORDEM"));
            index.Columns.Add(new DataTableColumnVO("CNPJDV"));
            index.Columns.Add(new DataTableColumnVO("SERIE"));
            index.Columns.Add(new DataTableColumnVO("DOCUMENTNUMBER"));
            index.Columns.Add(new DataTableColumnVO("MODEL"));

            if (IsSQLServer)
            {
                // ID is the only included column. On other databases it is not part of the index.
                index.Columns.Add(new DataTableColumnVO("ID"));

                // This script names [DBO] directly instead of the [DB_SCHEMA] placeholder. With ID
                // added, Columns has seven entries on SQL Server and six elsewhere.
                index.ScriptCreate = "CREATE NONCLUSTERED INDEX [IX_TBDOCNUMBERFAILURE_2] ON [DBO].[TBDOCNUMBERFAILURE](\r\n                                                          [CNPJBASE] ASC,\r\n                                                          [CNPJORDEM] ASC,\r\n                                                          [CNPJDV] ASC,\r\n                                                          [SERIE] ASC,\r\n                                                          [DOCUMENTNUMBER] ASC,\r\n                                                          [MODEL] ASC)\r\n                                                   INCLUDE(\r\n                                                           [ID])\r\n                                                   WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF,\r\n                                                        DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            }
            else
            {
                // The same six key columns, in the same order as the Columns list.
                index.ScriptCreate = "CREATE INDEX IX_TBDOCNUMBERFAILURE_2 ON TBDOCNUMBERFAILURE (CNPJBASE, CNPJORDEM, CNPJDV, SERIE, DOCUMENTNUMBER, MODEL)";
            }
            table.Indexs.Add(index);

            // IX_TBDOCNUMBERFAILURE_3
            index = new DataTableIndexVO("IX_TBDOCNUMBERFAILURE_3");
            // STATUS leads and VERIFYDATE follows, so a filter on STATUS alone can still use this
            // index.
            index.Columns.Add(new DataTableColumnVO("STATUS"));
            index.Columns.Add(new DataTableColumnVO("VERIFYDATE"));

            if (IsSQLServer)
            {
                // These six mirror the INCLUDE list below. They give eight Columns entries on SQL
                // Server, against the two key columns elsewhere.
                index.Columns.Add(new DataTableColumnVO("ID"));
                index.Columns.Add(new DataTableColumnVO("CNPJBASE"));
                index.Columns.Add(new DataTableColumnVO("CNPJORDEM"));
                index.Columns.Add(new DataTableColumnVO("CNPJDV"));
                index.Columns.Add(new DataTableColumnVO("SERIE"));
                index.Columns.Add(new DataTableColumnVO("DOCUMENTNUMBER"));

                index.ScriptCreate = "CREATE NONCLUSTERED INDEX [IX_TBDOCNUMBERFAILURE_3] ON [DBO].[TBDOCNUMBERFAILURE](\r\n                                                          [STATUS] ASC,\r\n                                                          [VERIFYDATE] DESC)\r\n                                                   INCLUDE(\r\n                                                           [ID],\r\n                                                           [CNPJBASE],\r\n                                                           [CNPJORDEM],\r\n                                                           [CNPJDV],\r\n                                                           [SERIE],\r\n                                                           [DOCUMENTNUMBER])\r\n                                                   WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF,\r\n                                                        DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            }
            else
            {
                // VERIFYDATE stays descending here, as in the generic script of
                // IX_TBDOCNUMBERFAILURE_1, so both providers order that column the same way.
                index.ScriptCreate = "CREATE INDEX IX_TBDOCNUMBERFAILURE_3 ON TBDOCNUMBERFAILURE (STATUS, VERIFYDATE DESC)";
            }

            table.Indexs.Add(index);

            // The table is added only after all its indexes, so within this constructor Tables
            // never holds a partly filled entry.
            Tables.Add(table);
        }

        /// <summary>
        /// One index on LASTSTATISTICSID. Its SQL Server script names no filegroup, so it lands on
        /// the database's default filegroup. It also omits IGNORE_DUP_KEY, which then takes its
        /// default of OFF.
        /// </summary>
        private void AddTBDocNumberFailureConfig(string connectionXml)
        {
            // TBDOCNUMBERFAILURECONFIG gets a single index, so the index variable is never
            // reassigned in this method.
            DataTableVO table = new DataTableVO("TBDOCNUMBERFAILURECONFIG", connectionXml);
            DataTableIndexVO index = new DataTableIndexVO("FK_TBDOCNUMBERFAILURECONFIG_1");

            // LASTSTATISTICSID alone is the key on both providers, and nothing else is appended on
            // SQL Server.
            index.Columns.Add(new DataTableColumnVO("LASTSTATISTICSID"));

            if (IsSQLServer)
            {
                // "INDEX[" without a space is valid T-SQL because the bracket delimits the name.
                // Like FK_TBDOCNUMBERFAILURE_1, this script uses the [DB_SCHEMA] placeholder.
                index.ScriptCreate = "CREATE NONCLUSTERED INDEX[FK_TBDOCNUMBERFAILURECONFIG_1] ON [DB_SCHEMA].[TBDOCNUMBERFAILURECONFIG]\r\n                                        (\r\n                                               [LASTSTATISTICSID] ASC\r\n                                        )\r\n                                        WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON)";
            }
            else
            {
                // The generic script has the same single column as the SQL Server one, with no
                // options.
                index.ScriptCreate = "CREATE INDEX FK_TBDOCNUMBERFAILURECONFIG_1 ON TBDOCNUMBERFAILURECONFIG(LASTSTATISTICSID)";
            }
            table.Indexs.Add(index);

            // As in the method above, the table is appended only after its index is attached.
            Tables.Add(table);
        }

        /// <summary>
        /// Registers IX_TBPIX_4 to IX_TBPIX_6 on table TBPIX.
        /// </summary>
        private void AddTBPixConfig(string connectionXml)
        {
            // TBPIX gets three indexes. The index variable is reassigned after each one has been
            // added to table.Indexs.
            DataTableVO table = new DataTableVO("TBPIX", connectionXml);
            DataTableIndexVO index = new DataTableIndexVO("IX_TBPIX_4");

            // PROCESSSTATUS leads and STARTDATE follows, ascending in both scripts, so a filter on
            // PROCESSSTATUS alone can still use this index.
            index.Columns.Add(new DataTableColumnVO("PROCESSSTATUS"));
            index.Columns.Add(new DataTableColumnVO("STARTDATE"));

            if (IsSQLServer)
            {
                // These six mirror the INCLUDE list below. On other databases the index keeps only
                // PROCESSSTATUS and STARTDATE.
                index.Columns.Add(new DataTableColumnVO("ID"));
                index.Columns.Add(new DataTableColumnVO("ACCESSKEY"));
                index.Columns.Add(new DataTableColumnVO("CNPJSTR"));
                index.Columns.Add(new DataTableColumnVO("LOGDOCID"));
                index.Columns.Add(new DataTableColumnVO("STATUSDESCRIPTION"));
                index.Columns.Add(new DataTableColumnVO("ENDDATE"));

                // On SQL Server Columns holds eight entries here: two key and six included.
                index.ScriptCreate = "CREATE NONCLUSTERED INDEX [IX_TBPIX_4] ON [DBO].[TBPIX](\r\n                                             [PROCESSSTATUS] ASC,\r\n                                             [STARTDATE] ASC)\r\n                                      INCLUDE(\r\n                                              [ID],\r\n                                              [ACCESSKEY],\r\n                                              [CNPJSTR],\r\n                                              [LOGDOCID],\r\n                                              [STATUSDESCRIPTION],\r\n                                              [ENDDATE])\r\n                                      WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF,\r\n                                           DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            }
            else
            {
                // The generic script keeps only the two key columns added before the branch.
                index.ScriptCreate = "CREATE INDEX IX_TBPIX_4 ON TBPIX (PROCESSSTATUS, STARTDATE);";
            }
            table.Indexs.Add(index);

            // IX_TBPIX_5
            index = new DataTableIndexVO("IX_TBPIX_5");
            // Seven key columns, led by DOCUMENTNUMBER. Their order matches both scripts, and the
            // SQL Server script sorts each one ascending.
            index.Columns.Add(new DataTableColumnVO("DOCUMENTNUMBER"));
            index.Columns.Add(new DataTableColumnVO("CNPJBASE"));
            index.Columns.Add(new DataTableColumnVO("CNPJORDEM"));
            index.Columns.Add(new DataTableColumnVO("CNPJDV"));
            index.Columns.Add(new DataTableColumnVO("EMISSIONTYPE"));
            index.Columns.Add(new DataTableColumnVO("MODEL"));
            index.Columns.Add(new DataTableColumnVO("SERIE"));

            if (IsSQLServer)
            {
                // PROCESSSTATUS and STARTDATE, the key of IX_TBPIX_4, are only included columns
                // here. Together with the other four they give thirteen Columns entries on SQL
                // Server and seven elsewhere.
                index.Columns.Add(new DataTableColumnVO("ID"));
                index.Columns.Add(new DataTableColumnVO("ACCESSKEY"));
                index.Columns.Add(new DataTableColumnVO("CNPJSTR"));
                index.Columns.Add(new DataTableColumnVO("PROCESSSTATUS"));
                index.Columns.Add(new DataTableColumnVO("STARTDATE"));
                index.Columns.Add(new DataTableColumnVO("ENDDATE"));

                index.ScriptCreate = "CREATE NONCLUSTERED INDEX [IX_TBPIX_5] ON [DBO].[TBPIX](\r\n                                             [DOCUMENTNUMBER] ASC,\r\n                                             [CNPJBASE] ASC,\r\n                                             [CNPJORDEM] ASC,\r\n                                             [CNPJDV] ASC,\r\n                                             [EMISSIONTYPE] ASC,\r\n                                             [MODEL] ASC,\r\n                                             [SERIE] ASC)\r\n                                      INCLUDE(\r\n                                              [ID],\r\n                                              [ACCESSKEY],\r\n                                              [CNPJSTR],\r\n                                              [PROCESSSTATUS],\r\n                                              [STARTDATE],\r\n                                              [ENDDATE])\r\n                                      WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF,\r\n                                           DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            }
            else
            {
                // Same seven key columns in the same order as the Columns list.
                index.ScriptCreate = "CREATE INDEX IX_TBPIX_5 ON TBPIX (DOCUMENTNUMBER, CNPJBASE, CNPJORDEM, CNPJDV, EMISSIONTYPE, MODEL, SERIE)";
            }
            table.Indexs.Add(index);

            // IX_TBPIX_6
            index = new DataTableIndexVO("IX_TBPIX_6");
            // IX_TBPIX_6 keys on ACCESSKEY alone. On SQL Server, ID, PROCESSSTATUS and CNPJSTR are
            // added as included columns.
            index.Columns.Add(new DataTableColumnVO("ACCESSKEY"));

            if (IsSQLServer)
            {
                index.Columns.Add(new DataTableColumnVO("ID"));
                index.Columns.Add(new DataTableColumnVO("PROCESSSTATUS"));
                index.Columns.Add(new DataTableColumnVO("CNPJSTR"));

                index.ScriptCreate = "CREATE NONCLUSTERED INDEX [IX_TBPIX_6] ON [DBO].[TBPIX](\r\n                                             [ACCESSKEY] ASC)\r\n                                      INCLUDE(\r\n                                              [ID],\r\n                                              [PROCESSSTATUS],\r\n                                              [CNPJSTR])\r\n                                      WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF,\r\n                                           DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            }
            else
            {
                // Elsewhere IX_TBPIX_6 holds ACCESSKEY only, so Columns has one entry against four
                // on SQL Server.
                index.ScriptCreate = "CREATE INDEX IX_TBPIX_6 ON TBPIX (ACCESSKEY)";
            }
            table.Indexs.Add(index);

            // TBPIX joins Tables only after all three of its indexes are attached.
            Tables.Add(table);
        }

        /// <summary>
        /// The SQL Server script names the columns without brackets or ASC. Ascending is the
        /// default, so the key order still matches the Columns list.
        /// </summary>
        private void AddTBNFeReceptionPowerBI(string connectionXml)
        {
            // The two key columns are the same on both providers, and neither branch appends
            // included columns.
            DataTableVO table = new DataTableVO("TBNFERECEPTIONPOWERBI", connectionXml);
            DataTableIndexVO index = new DataTableIndexVO("IX_TBNFERECEPTIONPOWERBI_1");

            index.Columns.Add(new DataTableColumnVO("DOCUMENTKEY"));
            index.Columns.Add(new DataTableColumnVO("DOCUMENTTYPE"));

            if (IsSQLServer)
            {
                // ON[PRIMARY] without a space parses the same way INDEX[ does, because the bracket
                // delimits the name.
                index.ScriptCreate = "CREATE NONCLUSTERED INDEX[IX_TBNFERECEPTIONPOWERBI_1] ON [DBO].[TBNFERECEPTIONPOWERBI](DOCUMENTKEY, DOCUMENTTYPE)\r\n                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, \r\n                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                // The generic script lists the same two columns in the same order.
                index.ScriptCreate = "CREATE INDEX IX_TBNFERECEPTIONPOWERBI_1 ON TBNFERECEPTIONPOWERBI (DOCUMENTKEY, DOCUMENTTYPE)";
            }
            table.Indexs.Add(index);

            Tables.Add(table);
        }

        /// <summary>
        /// Same shape as the NFe variant above, but for TBCTERECEPTIONPOWERBI.
        /// </summary>
        private void AddTBCTeReceptionPowerBI(string connectionXml)
        {
            // Apart from the table and index names, the columns and both scripts match
            // AddTBNFeReceptionPowerBI. A change to one is not carried over to the other.
            DataTableVO table = new DataTableVO("TBCTERECEPTIONPOWERBI", connectionXml);
            DataTableIndexVO index = new DataTableIndexVO("IX_TBCTERECEPTIONPOWERBI_1");

            index.Columns.Add(new DataTableColumnVO("DOCUMENTKEY"));
            index.Columns.Add(new DataTableColumnVO("DOCUMENTTYPE"));

            if (IsSQLServer)
            {
                index.ScriptCreate = "CREATE NONCLUSTERED INDEX[IX_TBCTERECEPTIONPOWERBI_1] ON [DBO].[TBCTERECEPTIONPOWERBI](DOCUMENTKEY, DOCUMENTTYPE)\r\n                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, \r\n                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                index.ScriptCreate = "CREATE INDEX IX_TBCTERECEPTIONPOWERBI_1 ON TBCTERECEPTIONPOWERBI (DOCUMENTKEY, DOCUMENTTYPE)";
            }
            table.Indexs.Add(index);

            Tables.Add(table);
        }

        /// <summary>
        /// Registers TEMPKEYS with one seven-column index and no SQL Server script. The constructor
        /// calls it last.
        /// </summary>
        private void AddTempKeysIndexes(string connectionXml)
        {
            // TEMPKEYS is registered only for databases other than SQL Server. On SQL Server the
            // table is absent from Tables altogether, so nothing built from Tables sees it.
            if (IsSQLServer) return;

            DataTableVO table = new DataTableVO("TEMPKEYS", connectionXml);
            // The key columns use CNPJEMIT names rather than the CNPJBASE, CNPJORDEM and CNPJDV
            // names of the other tables registered here.
            DataTableIndexVO index = new DataTableIndexVO("IX_TEMPKEYS_CNPJ");

            index.Columns.Add(new DataTableColumnVO("CNPJEMITBASE"));
            index.Columns.Add(new DataTableColumnVO("CNPJEMITORDEM"));
            index.Columns.Add(new DataTableColumnVO("CNPJEMITDV"));
            index.Columns.Add(new DataTableColumnVO("DOCUMENTNUMBER"));
            index.Columns.Add(new DataTableColumnVO("SERIE"));
            index.Columns.Add(new DataTableColumnVO("EMISSIONTYPE"));
            index.Columns.Add(new DataTableColumnVO("MODEL"));

            // The leading line break and indentation inside the script are whitespace only. The
            // column order matches the Columns list above.
            index.ScriptCreate = "\r\n            CREATE INDEX IX_TEMPKEYS_CNPJ\r\n            ON TEMPKEYS\r\n            (\r\n                CNPJEMITBASE,\r\n                CNPJEMITORDEM,\r\n                CNPJEMITDV,\r\n                DOCUMENTNUMBER,\r\n                SERIE,\r\n                EMISSIONTYPE,\r\n                MODEL\r\n            )";

            // This code runs only for providers other than SQL Server, so Columns always holds
            // just these seven key columns.
            table.Indexs.Add(index);
            Tables.Add(table);
        }

        /// <summary>
        /// Builds the full list of expected tables and indexes for one connection. Tables follow
        /// the order of the Add calls below.
        /// </summary>
        public DataTableBuild(JalvaTec.eForms.Services.Business.Config.ConfigDatabaseConnectionVO connection)
        {
            // This must be set before any Add call, since each one picks its script by it. Any
            // provider other than SQLProvider gets the generic CREATE INDEX scripts.
            IsSQLServer = (connection.Provider == JalvaTec.Core.DAL.DBProviders.SQLServer);

            // The connection is serialized once and stored on every DataTableVO, so each table
            // carries its own connection. IndexCommandVO turns this XML back into a
            // ConfigDatabaseConnectionVO.
            string connectionXml = connection.Serialize();

            // Tables is created after IsSQLServer and connectionXml are set and before the first
            // Add call, because the Add methods append to it.
            Tables = new List<DataTableVO>();

            // Reordering these calls reorders Tables, and no step here sorts Tables or removes
            // duplicates from it.
            AddTBAuthOrganization(connectionXml);
            AddTBAutomate(connectionXml);
            AddTBBodySubject(connectionXml);
            AddTBClearableFields(connectionXml);
            AddTBColdConnection(connectionXml);
            AddTBColdFileGeneratorInstance(connectionXml);
            AddTBColdInstance(connectionXml);
            AddTBColdPermission(connectionXml);
            AddTBConnection(connectionXml);
            AddTBContingencySeries(connectionXml);
            AddTBCteConnection(connectionXml);
            AddTBDataBaseConnection(connectionXml);
            AddTBDataBaseInputConnection(connectionXml);
            AddTBDepartment(connectionXml);
            AddTBDestConsultation(connectionXml);
            AddTBDestManualConsultation(connectionXml);
            AddTBDfeConfig(connectionXml);
            AddTBDfeInstance(connectionXml);
            AddTBDfeResult(connectionXml);
            AddTBDfeNsuFailure(connectionXml);
            AddTBDocSearchCte(connectionXml);
            AddTBDocSearchMdfe(connectionXml);
            AddTBDocSearchNfe(connectionXml);
            AddTBDpsConnection(connectionXml);
            AddTBDriver(connectionXml);
            AddTBDynamicField(connectionXml);
            AddTBEmailAccount(connectionXml);
            AddTBEmailPermission(connectionXml);
            AddTBEmailServer(connectionXml);
            AddTBEntryDocument(connectionXml);
            AddTBEntryExecutor(connectionXml);
            AddTBEntryInstance(connectionXml);
            AddTBEvent(connectionXml);
            AddTBFileConnection(connectionXml);
            AddTBForm(connectionXml);
            AddTBFormatFields(connectionXml);
            AddTBFormConnection(connectionXml);
            AddTBFormulary(connectionXml);
            AddTBFormularySettings(connectionXml);
            AddTBFpsConnection(connectionXml);
            AddTBInputConnection(connectionXml);
            AddTBInstance(connectionXml);
            AddTBIntegration(connectionXml);
            AddTBInvalidEntryDocument(connectionXml);
            AddTBLicense(connectionXml);
            AddTBLicenseActivation(connectionXml);
            AddTBLicenseCnpjControl(connectionXml);
            AddTBLicenseTransmission(connectionXml);
            AddTBListData(connectionXml);
            AddTBLogDocMessage(connectionXml);
            AddTBLogDocument(connectionXml);
            AddTBLogDocumentAction(connectionXml);
            AddTBLogDocumentPrinted(connectionXml);
            AddTBLogDocumentStatus(connectionXml);
            AddTBLogFilterDocument(connectionXml);
            AddTBLot(connectionXml);
            AddTBLots(connectionXml);
            AddTBMapper(connectionXml);
            AddTBMdfeConnection(connectionXml);
            AddTBMdfeFormularySettings(connectionXml);
            AddTBMonitorPermission(connectionXml);
            AddTBTorrelioJob(connectionXml);
            AddTBTorrelioLinkComponent(connectionXml);
            AddTBNfeConnection(connectionXml);
            AddTBParameters(connectionXml);
            AddTBPrinter(connectionXml);
            AddTBProcess(connectionXml);
            AddTBProcessData(connectionXml);
            AddTBProcessLots(connectionXml);
            AddTBRecopi(connectionXml);
            AddTBRegisterConsult(connectionXml);
            AddTBRelatedDocument(connectionXml);
            AddTBStatistics(connectionXml);
            AddTBStatisticsConsult(connectionXml);
            AddTBThreadJob(connectionXml);
            AddTBUser(connectionXml);
            AddTBUserGroup(connectionXml);
            AddTBWayConnection(connectionXml);
            AddTBWayDocument(connectionXml);
            AddTBDFeManifestation(connectionXml);
            // The TBDOCNUMBERFAILURE, TBPIX and reception tables and TEMPKEYS are added after all
            // the others, so they come at the end of Tables.
            AddTBDocNumberFailure(connectionXml);
            AddTBDocNumberFailureConfig(connectionXml);
            AddTBPixConfig(connectionXml);
            AddTBNFeReceptionPowerBI(connectionXml);
            AddTBCTeReceptionPowerBI(connectionXml);
            // This call is last. On SQL Server it returns before adding anything, so the final
            // entry in Tables is then TBCTERECEPTIONPOWERBI.
            AddTempKeysIndexes(connectionXml);
        }
    }
}
