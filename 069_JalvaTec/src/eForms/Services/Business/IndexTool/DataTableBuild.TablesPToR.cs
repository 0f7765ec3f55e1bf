/*
 * Registers index definitions for a group of database tables on the partial class's shared Tables
 * collection. Each method builds one DataTableVO from a fixed table name and the connectionXml it
 * receives, attaches DataTableIndexVO entries that each carry a column list and a creation script,
 * and appends the finished table to Tables as its last step. The IsSQLServer flag chooses the
 * script text: a SQL Server script with nonclustered options, fill factors, INCLUDE lists and a
 * filegroup, or a plain CREATE INDEX for other engines. None of these methods reads what another
 * one added, so each touches only the table it builds, Tables and IsSQLServer.
 */
namespace JalvaTec.eForms.Services.Business.IndexTool
{
    public partial class DataTableBuild
    {

        /// <summary>
        /// Builds the TBPROCESS definition. It attaches 14 indexes when IsSQLServer is true and 13
        /// otherwise, because IX_TBPROCESS_7 is only created in the SQL Server branch further down.
        /// </summary>
        public void AddTBProcess(string connectionXml)
        {
            // connectionXml is handed to the table object unchanged; this method never inspects
            // it.
            var tb = new DataTableVO("TBPROCESS", connectionXml);

            // Every index below follows the same steps: create the index object by name, add its
            // key columns in script order, set ScriptCreate for the current engine, then add it to
            // tb.Indexs. Index names here are unique within the table.
            var ix1 = new DataTableIndexVO("FK_TBPROCESS_1");
            ix1.Columns.Add(new DataTableColumnVO("CONNECTIONID"));
            // For this index only the script depends on the engine. The column list is the same in
            // both branches because the SQL Server script has no INCLUDE clause.
            if (this.IsSQLServer)
            {
                // The index goes on the eFormsData filegroup. No FILLFACTOR is given, so SQL
                // Server uses the server's default fill factor.
                ix1.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBPROCESS_1] ON [DB_SCHEMA].[TBPROCESS](
                                               [CONNECTIONID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[eFormsData]";
            }
            else
            {
                // The portable form has no schema prefix, sort direction or storage options, so it
                // needs only basic CREATE INDEX support.
                ix1.ScriptCreate = @"CREATE INDEX FK_TBPROCESS_1 ON TBPROCESS(CONNECTIONID)";
            }
            tb.Indexs.Add(ix1);

            // Single-column index on JOBID, built the same way as the CONNECTIONID index above.
            var ix2 = new DataTableIndexVO("FK_TBPROCESS_2");
            ix2.Columns.Add(new DataTableColumnVO("JOBID"));
            if (this.IsSQLServer)
            {
                ix2.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBPROCESS_2] ON [DB_SCHEMA].[TBPROCESS](
                                               [JOBID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[eFormsData]";
            }
            else
            {
                ix2.ScriptCreate = @"CREATE INDEX FK_TBPROCESS_2 ON TBPROCESS(JOBID)";
            }
            tb.Indexs.Add(ix2);

            // Single-column index on PRINTERID. Its SQL Server script also leaves the fill factor
            // at the server default.
            var ix3 = new DataTableIndexVO("FK_TBPROCESS_3");
            ix3.Columns.Add(new DataTableColumnVO("PRINTERID"));
            if (this.IsSQLServer)
            {
                ix3.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBPROCESS_3] ON [DB_SCHEMA].[TBPROCESS](
                                               [PRINTERID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[eFormsData]";
            }
            else
            {
                ix3.ScriptCreate = @"CREATE INDEX FK_TBPROCESS_3 ON TBPROCESS(PRINTERID)";
            }
            tb.Indexs.Add(ix3);

            // Composite index. STARTDATE is the leading key, so it serves lookups that filter on
            // STARTDATE alone or on STARTDATE with ENDDATE.
            var ix4 = new DataTableIndexVO("IX_TBPROCESS_1");
            ix4.Columns.Add(new DataTableColumnVO("STARTDATE"));
            ix4.Columns.Add(new DataTableColumnVO("ENDDATE"));
            if (this.IsSQLServer)
            {
                // FILLFACTOR = 80 fills leaf pages to 80 percent and leaves 20 percent free for
                // later inserts into the key range.
                ix4.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBPROCESS_1] ON [DB_SCHEMA].[TBPROCESS](
                                               [STARTDATE] ASC,
                                               [ENDDATE] ASC)
                                        WITH(PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 80) ON[eFormsData]";
            }
            else
            {
                ix4.ScriptCreate = @"CREATE INDEX IX_TBPROCESS_1 ON TBPROCESS(STARTDATE, ENDDATE)";
            }
            tb.Indexs.Add(ix4);

            var ix5 = new DataTableIndexVO("IX_TBPROCESS_2");
            // LOGDOCID is the only key column on every engine.
            ix5.Columns.Add(new DataTableColumnVO("LOGDOCID"));
            if (this.IsSQLServer)
            {
                // The true flag marks KIND as a column that appears in the script's INCLUDE list
                // rather than as a key. It is added only here, so the column list has 2 entries on
                // SQL Server and 1 elsewhere, where the plain script has no INCLUDE.
                ix5.Columns.Add(new DataTableColumnVO("KIND", true));
                ix5.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBPROCESS_2] ON [DB_SCHEMA].[TBPROCESS](
                                               [LOGDOCID] ASC)
                                               INCLUDE([KIND])
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON,
                                             FILLFACTOR = 90) ON[eFormsData]";
            }
            else
            {
                ix5.ScriptCreate = @"CREATE INDEX IX_TBPROCESS_2 ON TBPROCESS(LOGDOCID)";
            }
            tb.Indexs.Add(ix5);

            // Four key columns are added in the same order as the key list of both scripts:
            // PROCESSSTATUS, JOBID, KIND, LOGDOCID.
            var ix6 = new DataTableIndexVO("IX_TBPROCESS_3");
            ix6.Columns.Add(new DataTableColumnVO("PROCESSSTATUS"));
            ix6.Columns.Add(new DataTableColumnVO("JOBID"));
            ix6.Columns.Add(new DataTableColumnVO("KIND"));
            ix6.Columns.Add(new DataTableColumnVO("LOGDOCID"));
            if (this.IsSQLServer)
            {
                // Eight included columns are added in the order of the INCLUDE clause. This gives
                // 4 + 8 = 12 column entries on SQL Server, against 4 on other engines.
                ix6.Columns.Add(new DataTableColumnVO("PROCESSID", true));
                ix6.Columns.Add(new DataTableColumnVO("PROCESSDATAID", true));
                ix6.Columns.Add(new DataTableColumnVO("PRINTERID", true));
                ix6.Columns.Add(new DataTableColumnVO("STARTDATE", true));
                ix6.Columns.Add(new DataTableColumnVO("ENDDATE", true));
                ix6.Columns.Add(new DataTableColumnVO("CONNECTIONID", true));
                ix6.Columns.Add(new DataTableColumnVO("REGISTRYPROCESSID", true));
                ix6.Columns.Add(new DataTableColumnVO("DOCSEARCHPROTOCOL", true));
                // The key list leaves LOGDOCID without ASC, so SQL Server applies its default
                // ascending order. FILLFACTOR = 85 leaves 15 percent free space per leaf page.
                ix6.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBPROCESS_3] ON [DB_SCHEMA].[TBPROCESS](
                                               [PROCESSSTATUS] ASC,                                               
                                               [JOBID] ASC,
                                               [KIND] ASC,
                                               [LOGDOCID])
                                               INCLUDE([PROCESSID],[PROCESSDATAID],[PRINTERID],[STARTDATE],[ENDDATE],[CONNECTIONID],[REGISTRYPROCESSID],[DOCSEARCHPROTOCOL])
                                        WITH(PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS = ON, 
                                             FILLFACTOR = 85) ON[eFormsData]";
            }
            else
            {
                ix6.ScriptCreate = @"CREATE INDEX IX_TBPROCESS_3 ON TBPROCESS(PROCESSSTATUS, JOBID, KIND, LOGDOCID)";
            }
            tb.Indexs.Add(ix6);

            // Two-column key, PROCESSDATAID then KIND, on both engines. No included columns are
            // added.
            var ix7 = new DataTableIndexVO("IX_TBPROCESS_4");
            ix7.Columns.Add(new DataTableColumnVO("PROCESSDATAID"));
            ix7.Columns.Add(new DataTableColumnVO("KIND"));
            if (this.IsSQLServer)
            {
                // FILLFACTOR = 95 leaves only 5 percent free space per leaf page.
                ix7.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBPROCESS_4] ON [DB_SCHEMA].[TBPROCESS](
	                                           [PROCESSDATAID] ASC,
	                                           [KIND] ASC)
                                        WITH(PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON, 
                                             FILLFACTOR = 95) ON[eFormsData]";
            }
            else
            {
                ix7.ScriptCreate = @"CREATE INDEX IX_TBPROCESS_4 ON TBPROCESS(PROCESSDATAID, KIND)";
            }
            tb.Indexs.Add(ix7);

            // Single-column index on REGISTRYPROCESSID with FILLFACTOR = 90 on SQL Server.
            var ix8 = new DataTableIndexVO("IX_TBPROCESS_5");
            ix8.Columns.Add(new DataTableColumnVO("REGISTRYPROCESSID"));
            if (this.IsSQLServer)
            {
                ix8.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBPROCESS_5] ON [DB_SCHEMA].[TBPROCESS](
	                                           [REGISTRYPROCESSID] ASC)
                                        WITH(PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON, 
                                             FILLFACTOR = 90) ON[eFormsData]";
            }
            else
            {
                ix8.ScriptCreate = @"CREATE INDEX IX_TBPROCESS_5 ON TBPROCESS(REGISTRYPROCESSID)";
            }
            tb.Indexs.Add(ix8);

            // KIND leads and PROCESSSTATUS follows. The earlier IX_TBPROCESS_3 leads with
            // PROCESSSTATUS, so the two indexes serve different leading-column filters.
            var ix9 = new DataTableIndexVO("IX_TBPROCESS_6");
            ix9.Columns.Add(new DataTableColumnVO("KIND"));
            ix9.Columns.Add(new DataTableColumnVO("PROCESSSTATUS"));
            if (this.IsSQLServer)
            {
                // Ten included columns follow the two keys. That makes 12 entries on SQL Server
                // and 2 elsewhere, and they match the INCLUDE list of the script one for one.
                ix9.Columns.Add(new DataTableColumnVO("CONNECTIONID", true));
                ix9.Columns.Add(new DataTableColumnVO("PROCESSID", true));
                ix9.Columns.Add(new DataTableColumnVO("PROCESSDATAID", true));
                ix9.Columns.Add(new DataTableColumnVO("JOBID", true));
                ix9.Columns.Add(new DataTableColumnVO("LOGDOCID", true));
                ix9.Columns.Add(new DataTableColumnVO("PRINTERID", true));
                ix9.Columns.Add(new DataTableColumnVO("STARTDATE", true));
                ix9.Columns.Add(new DataTableColumnVO("ENDDATE", true));
                ix9.Columns.Add(new DataTableColumnVO("REGISTRYPROCESSID", true));
                ix9.Columns.Add(new DataTableColumnVO("DOCSEARCHPROTOCOL", true));
                ix9.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBPROCESS_6] ON [DB_SCHEMA].[TBPROCESS](
	                                           [KIND] ASC,
	                                           [PROCESSSTATUS] ASC)
                                               INCLUDE([CONNECTIONID], [PROCESSID], [PROCESSDATAID], [JOBID], [LOGDOCID], [PRINTERID], 
                                                       [STARTDATE], [ENDDATE], [REGISTRYPROCESSID], [DOCSEARCHPROTOCOL])
                                        WITH(PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 90) ON[eFormsData]";
            }
            else
            {
                ix9.ScriptCreate = @"CREATE INDEX IX_TBPROCESS_6 ON TBPROCESS(KIND, PROCESSSTATUS)";
            }
            tb.Indexs.Add(ix9);

            // This whole index lives inside the SQL Server branch. On other engines no
            // IX_TBPROCESS_7 entry is ever created or added to tb.Indexs.
            if (this.IsSQLServer)
            {
                var ix10 = new DataTableIndexVO("IX_TBPROCESS_7");
                // From here on, key columns are passed with an explicit false and included columns
                // with true. In this index that gives two keys and three included columns,
                // matching the script's key list and INCLUDE clause.
                ix10.Columns.Add(new DataTableColumnVO("PROCESSSTATUS", false));
                ix10.Columns.Add(new DataTableColumnVO("KIND", false));
                ix10.Columns.Add(new DataTableColumnVO("PROCESSID", true));
                ix10.Columns.Add(new DataTableColumnVO("JOBID", true));
                ix10.Columns.Add(new DataTableColumnVO("STARTDATE", true));
                ix10.ScriptCreate = @"CREATE NONCLUSTERED INDEX [IX_TBPROCESS_7] ON [DB_SCHEMA].[TBPROCESS]
                    (
	                    [PROCESSSTATUS] ASC,
	                    [KIND] ASC
                    )
                    INCLUDE ([PROCESSID], [JOBID], [STARTDATE]) WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 95) ON [eFormsData]";
                // The add sits inside the if block, so it runs only when the index object exists.
                tb.Indexs.Add(ix10);
            }

            // Two-column key, PROCESSSTATUS then LOGDOCID, with the same column list on both
            // engines.
            var ix11 = new DataTableIndexVO("IX_TBPROCESS_8");
            ix11.Columns.Add(new DataTableColumnVO("PROCESSSTATUS", false));
            ix11.Columns.Add(new DataTableColumnVO("LOGDOCID", false));
            if (this.IsSQLServer)
            {
                ix11.ScriptCreate = @"CREATE NONCLUSTERED INDEX [IX_TBPROCESS_8] ON [DB_SCHEMA].[TBPROCESS]
                    (
	                    [PROCESSSTATUS] ASC,
	                    [LOGDOCID] ASC
                    )
                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 95) ON [eFormsData]";
            }
            else
            {
                ix11.ScriptCreate = @"CREATE INDEX IX_TBPROCESS_8 ON TBPROCESS(PROCESSSTATUS, LOGDOCID)";
            }
            tb.Indexs.Add(ix11);

            // Three-column key on JOBID, KIND and PROCESSDATAID, identical on both engines, with
            // no included columns.
            var ix12 = new DataTableIndexVO("IX_TBPROCESS_9");
            ix12.Columns.Add(new DataTableColumnVO("JOBID", false));
            ix12.Columns.Add(new DataTableColumnVO("KIND", false));
            ix12.Columns.Add(new DataTableColumnVO("PROCESSDATAID", false));
            if (this.IsSQLServer)
            {
                ix12.ScriptCreate = @"CREATE NONCLUSTERED INDEX [IX_TBPROCESS_9] ON [DB_SCHEMA].[TBPROCESS]
                    (
                        [JOBID] ASC,
                        [KIND] ASC,
	                    [PROCESSDATAID] ASC
                    )
                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 95) ON [eFormsData]";
            }
            else
            {
                ix12.ScriptCreate = @"CREATE INDEX IX_TBPROCESS_9 ON TBPROCESS (JOBID, KIND, PROCESSDATAID)";
            }
            tb.Indexs.Add(ix12);

            // Five key columns, the widest key list in this method. They are added in the same
            // order the scripts list them: JOBID, KIND, PROCESSSTATUS, LOGDOCID, PROCESSDATAID.
            var ix13 = new DataTableIndexVO("IX_TBPROCESS_10");
            ix13.Columns.Add(new DataTableColumnVO("JOBID", false));
            ix13.Columns.Add(new DataTableColumnVO("KIND", false));
            ix13.Columns.Add(new DataTableColumnVO("PROCESSSTATUS", false));
            ix13.Columns.Add(new DataTableColumnVO("LOGDOCID", false));
            ix13.Columns.Add(new DataTableColumnVO("PROCESSDATAID", false));
            if (this.IsSQLServer)
            {
                ix13.ScriptCreate = @"CREATE NONCLUSTERED INDEX [IX_TBPROCESS_10] ON [DB_SCHEMA].[TBPROCESS]
                    (
                        [JOBID] ASC,
                        [KIND] ASC,
                        [PROCESSSTATUS] ASC,
                        [LOGDOCID ] ASC,
	                    [PROCESSDATAID] ASC
                    )
                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 95) ON [eFormsData]";
            }
            else
            {
                ix13.ScriptCreate = @"CREATE INDEX IX_TBPROCESS_10 ON TBPROCESS (JOBID, KIND, PROCESSSTATUS, LOGDOCID, PROCESSDATAID)";
            }
            tb.Indexs.Add(ix13);

            // Three-column key led by LOGDOCID. It sits alongside IX_TBPROCESS_2, which has
            // LOGDOCID as its only key.
            var ix14 = new DataTableIndexVO("IX_TBPROCESS_11");
            ix14.Columns.Add(new DataTableColumnVO("LOGDOCID", false));
            ix14.Columns.Add(new DataTableColumnVO("KIND", false));
            ix14.Columns.Add(new DataTableColumnVO("PROCESSSTATUS", false));
            if (this.IsSQLServer)
            {
                ix14.ScriptCreate = @"CREATE NONCLUSTERED INDEX [IX_TBPROCESS_11] ON [DB_SCHEMA].[TBPROCESS]
                    (
                        [LOGDOCID ] ASC,
                        [KIND] ASC,
                        [PROCESSSTATUS] ASC
                    )
                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 95) ON [eFormsData]";
            }
            else
            {
                // This portable script ends with a semicolon, unlike most other plain scripts in
                // this method.
                ix14.ScriptCreate = @"CREATE INDEX IX_TBPROCESS_11 ON TBPROCESS (LOGDOCID, KIND, PROCESSSTATUS);";
            }
            tb.Indexs.Add(ix14);

            // The table is added to the shared collection only after all of its indexes have been
            // attached.
            Tables.Add(tb);
        }

        /// <summary>
        /// Registers TBPROCESSDATA without adding any index, so its Indexs collection keeps
        /// whatever the DataTableVO constructor sets up.
        /// </summary>
        public void AddTBProcessData(string connectionXml)
        {
            var tb = new DataTableVO("TBPROCESSDATA", connectionXml);
            Tables.Add(tb);
        }

        /// <summary>
        /// Builds TBPROCESSLOTS with two single-column indexes, on LOTID and on PROCESSID.
        /// </summary>
        public void AddTBProcessLots(string connectionXml)
        {
            var tb = new DataTableVO("TBPROCESSLOTS", connectionXml);

            // LOTID index. It uses FILLFACTOR = 90 on SQL Server and the plain form elsewhere.
            var ix1 = new DataTableIndexVO("IX_TBPROCESSLOTS_1");
            ix1.Columns.Add(new DataTableColumnVO("LOTID"));
            if (this.IsSQLServer)
            {
                ix1.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBPROCESSLOTS_1] ON [DB_SCHEMA].[TBPROCESSLOTS](
                                               [LOTID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 90) ON[eFormsData]";
            }
            else
            {
                ix1.ScriptCreate = @"CREATE INDEX IX_TBPROCESSLOTS_1 ON TBPROCESSLOTS(LOTID)";
            }
            tb.Indexs.Add(ix1);

            // The PROCESSID index uses the FK_ prefix but is built like any other nonclustered
            // index, with FILLFACTOR = 95 on SQL Server.
            var ix2 = new DataTableIndexVO("FK_TBPROCESSLOTS_1");
            ix2.Columns.Add(new DataTableColumnVO("PROCESSID"));
            if (this.IsSQLServer)
            {
                ix2.ScriptCreate = @"CREATE NONCLUSTERED INDEX [FK_TBPROCESSLOTS_1] ON [DB_SCHEMA].[TBPROCESSLOTS]
                    (
	                    [PROCESSID] ASC
                    )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 95) ON [eFormsData]";
            }
            else
            {
                ix2.ScriptCreate = @"CREATE INDEX FK_TBPROCESSLOTS_1 ON TBPROCESSLOTS(PROCESSID)";
            }
            tb.Indexs.Add(ix2);

            // Appended last, after both indexes are in place.
            Tables.Add(tb);
        }

        /// <summary>
        /// Builds TBRECOPI with a single composite index on STATUS then JOBID.
        /// </summary>
        public void AddTBRecopi(string connectionXml)
        {
            var tb = new DataTableVO("TBRECOPI", connectionXml);

            var ix1 = new DataTableIndexVO("IX_TBRECOPI_1");
            ix1.Columns.Add(new DataTableColumnVO("STATUS"));
            ix1.Columns.Add(new DataTableColumnVO("JOBID"));
            if (this.IsSQLServer)
            {
                // This script has no ON clause, so SQL Server places the index on the database's
                // default filegroup rather than a named one.
                ix1.ScriptCreate = @"CREATE NONCLUSTERED INDEX [IX_TBRECOPI_1] ON [DB_SCHEMA].[TBRECOPI]
                                        (
	                                        [STATUS] ASC, 
	                                        [JOBID] ASC
                                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 95)";
            }
            else
            {
                ix1.ScriptCreate = @"CREATE INDEX IX_TBRECOPI_1 ON TBRECOPI (STATUS, JOBID)";
            }
            tb.Indexs.Add(ix1);
            

            // Appends the finished table.
            Tables.Add(tb);
        }

        /// <summary>
        /// Builds TBREGISTERCONSULT with three indexes. Its SQL Server scripts name the [PRIMARY]
        /// filegroup instead of eFormsData.
        /// </summary>
        public void AddTBRegisterConsult(string connectionXml)
        {
            var tb = new DataTableVO("TBREGISTERCONSULT", connectionXml);

            // Four key columns: the three CNPJDEST parts followed by CONSULTDATE. The column
            // entries carry no sort direction; the descending order of CONSULTDATE exists only in
            // the script text.
            var ix1 = new DataTableIndexVO("IX_TBREGISTERCONSULT_1");
            ix1.Columns.Add(new DataTableColumnVO("CNPJDESTBASE"));
            ix1.Columns.Add(new DataTableColumnVO("CNPJDESTORDEM"));
            ix1.Columns.Add(new DataTableColumnVO("CNPJDESTDV"));
            ix1.Columns.Add(new DataTableColumnVO("CONSULTDATE"));
            if (this.IsSQLServer)
            {
                // Eight included columns are added on SQL Server, giving 4 + 8 = 12 entries there
                // and 4 on other engines. They match the INCLUDE list in the script.
                ix1.Columns.Add(new DataTableColumnVO("ID", true));
                ix1.Columns.Add(new DataTableColumnVO("XNOME", true));
                ix1.Columns.Add(new DataTableColumnVO("CNPJDESTSTR", true));
                ix1.Columns.Add(new DataTableColumnVO("CPFDEST", true));
                ix1.Columns.Add(new DataTableColumnVO("IE", true));
                ix1.Columns.Add(new DataTableColumnVO("STATUS", true));
                ix1.Columns.Add(new DataTableColumnVO("DOMAIN", true));
                ix1.Columns.Add(new DataTableColumnVO("USERNAME", true));
                // CONSULTDATE DESC keeps the newest rows first within each CNPJDEST key. This
                // script qualifies the table with [DBO] rather than [DB_SCHEMA]. It gives no
                // FILLFACTOR, so the server default applies.
                ix1.ScriptCreate = @"CREATE NONCLUSTERED INDEX [IX_TBREGISTERCONSULT_1] ON [DBO].[TBREGISTERCONSULT](
                                                         [CNPJDESTBASE] ASC,
                                                         [CNPJDESTORDEM] ASC,
                                                         [CNPJDESTDV] ASC,
                                                         [CONSULTDATE] DESC)
                                                  INCLUDE(
                                                          [ID],
                                                          [XNOME],
                                                          [CNPJDESTSTR],
                                                          [CPFDEST],
                                                          [IE],
                                                          [STATUS],
                                                          [DOMAIN],
                                                          [USERNAME])
                                                  WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF,
                                                       DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            }
            else
            {
                // The plain form also keeps CONSULTDATE DESC, so both engines order the last key
                // column the same way.
                ix1.ScriptCreate = @"CREATE INDEX IX_TBREGISTERCONSULT_1 ON TBREGISTERCONSULT (CNPJDESTBASE, CNPJDESTORDEM, CNPJDESTDV, CONSULTDATE DESC);";
            }
            tb.Indexs.Add(ix1);


            // Key order is CPFDEST, CONSULTDATE, STATUS. It serves lookups that filter on CPFDEST,
            // optionally narrowed by date and status.
            var ix2 = new DataTableIndexVO("IX_TBREGISTERCONSULT_2");
            ix2.Columns.Add(new DataTableColumnVO("CPFDEST"));
            ix2.Columns.Add(new DataTableColumnVO("CONSULTDATE"));
            ix2.Columns.Add(new DataTableColumnVO("STATUS"));
            if (this.IsSQLServer)
            {
                // XNOME is the only included column, so the list has 4 entries on SQL Server and 3
                // elsewhere.
                ix2.Columns.Add(new DataTableColumnVO("XNOME", true));
                // This script names the table without any schema prefix and uses FILLFACTOR = 90
                // on the [PRIMARY] filegroup.
                ix2.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBREGISTERCONSULT_2] ON [TBREGISTERCONSULT](
	                                           [CPFDEST] ASC,
	                                           [CONSULTDATE] ASC,
	                                           [STATUS] ASC)
                                               INCLUDE([XNOME]) 
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 90) ON[PRIMARY]";
            }
            else
            {
                ix2.ScriptCreate = @"CREATE INDEX IX_TBREGISTERCONSULT_2 ON TBREGISTERCONSULT(CPFDEST, CONSULTDATE, STATUS)";
            }
            tb.Indexs.Add(ix2);

            // Single-column index on CONSULTDATE, for lookups by date alone.
            var ix3 = new DataTableIndexVO("IX_TBREGISTERCONSULT_3");
            ix3.Columns.Add(new DataTableColumnVO("CONSULTDATE"));
            if (this.IsSQLServer)
            {
                ix3.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBREGISTERCONSULT_3] ON [TBREGISTERCONSULT](
	                                           [CONSULTDATE] ASC)
                                        WITH(PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 90) ON[PRIMARY]";
            }
            else
            {
                ix3.ScriptCreate = @"CREATE INDEX IX_TBREGISTERCONSULT_3 ON TBREGISTERCONSULT(CONSULTDATE)";
            }
            tb.Indexs.Add(ix3);
            

            // Appends the finished table with its three indexes.
            Tables.Add(tb);
        }

        /// <summary>
        /// Builds TBRELATEDDOCUMENT with two indexes. Both have LOGDOCID in their keys, and both
        /// use FILLFACTOR = 85 on SQL Server.
        /// </summary>
        public void AddTBRelatedDocument(string connectionXml)
        {
            var tb = new DataTableVO("TBRELATEDDOCUMENT", connectionXml);

            // LOGDOCID is the only key column.
            var ix1 = new DataTableIndexVO("FK_TBRELATEDDOCUMENT_1");
            ix1.Columns.Add(new DataTableColumnVO("LOGDOCID"));
            if (this.IsSQLServer)
            {
                // ID and PARENTID become included columns on SQL Server, giving 3 column entries
                // there and 1 elsewhere. They match the INCLUDE clause in the script.
                ix1.Columns.Add(new DataTableColumnVO("ID", true));
                ix1.Columns.Add(new DataTableColumnVO("PARENTID", true));
                ix1.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBRELATEDDOCUMENT_1] ON [DB_SCHEMA].[TBRELATEDDOCUMENT](
                                               [LOGDOCID] ASC)
                                               INCLUDE(ID, PARENTID)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, 
                                             ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 85) ON[eFormsData]";
            }
            else
            {
                ix1.ScriptCreate = @"CREATE INDEX FK_TBRELATEDDOCUMENT_1 ON TBRELATEDDOCUMENT(LOGDOCID)";
            }
            tb.Indexs.Add(ix1);

            // PARENTID leads and LOGDOCID follows, so this index serves lookups by PARENTID that
            // the LOGDOCID-led index above does not.
            var ix2 = new DataTableIndexVO("IX_TBRELATEDDOCUMENT_1");
            ix2.Columns.Add(new DataTableColumnVO("PARENTID"));
            ix2.Columns.Add(new DataTableColumnVO("LOGDOCID"));
            if (this.IsSQLServer)
            {
                // ID is the single included column, so the list has 3 entries on SQL Server and 2
                // on other engines.
                ix2.Columns.Add(new DataTableColumnVO("ID", true));
                ix2.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBRELATEDDOCUMENT_1] ON [DB_SCHEMA].[TBRELATEDDOCUMENT](
                                               [PARENTID] ASC,
                                               [LOGDOCID] ASC)
                                               INCLUDE(ID)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, 
                                             ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 85) ON[eFormsData]";
            }
            else
            {
                ix2.ScriptCreate = @"CREATE INDEX IX_TBRELATEDDOCUMENT_1 ON TBRELATEDDOCUMENT(PARENTID, LOGDOCID)";
            }
            tb.Indexs.Add(ix2);

            // Appends the finished table once both indexes are attached.
            Tables.Add(tb);
        }

    }
}
