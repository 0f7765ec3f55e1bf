/*
 * Builds in-memory descriptions of several database tables and their secondary indexes, one method
 * per table, each appending a finished DataTableVO to the shared Tables collection. Each method
 * creates the table with its name and the given connection XML, then builds each index in two
 * parts: the Columns list and the ScriptCreate text. IsSQLServer picks between a SQL Server script
 * with explicit options and a plain CREATE INDEX statement, and for some tables it also changes
 * which indexes exist. The methods share no state beyond Tables and IsSQLServer, so their order
 * only affects the order of entries in Tables.
 */
namespace JalvaTec.eForms.Services.Business.IndexTool
{
    public partial class DataTableBuild
    {
        /// <summary>
        /// Describes TBSTATISTICS with five indexes on SQL Server (IDX1 to IDX5) and six on other
        /// engines (IDX1 to IDX6). Each index's Columns list follows its script: the key columns in
        /// order, then, on SQL Server only, the INCLUDE columns in the order the script names them.
        /// Anyone editing a script must edit the matching Columns entries the same way, or the two
        /// records of the index will disagree.
        /// </summary>
        public void AddTBStatistics(string connectionXml)
        {
            // The table object collects every index below and is only handed to Tables at the end
            // of the method.
            DataTableVO table = new DataTableVO("TBSTATISTICS", connectionXml);
            
            // These nine leading key columns are shared by both script variants; on other engines
            // they are the whole Columns list.
            DataTableIndexVO index1 = new DataTableIndexVO("TBSTATISTICS_IDX1");
            index1.Columns.Add(new DataTableColumnVO("DOCTYPE"));
            index1.Columns.Add(new DataTableColumnVO("MODEL"));
            index1.Columns.Add(new DataTableColumnVO("SERIE"));
            index1.Columns.Add(new DataTableColumnVO("DOCNUM"));
            index1.Columns.Add(new DataTableColumnVO("CNPJBASE"));
            index1.Columns.Add(new DataTableColumnVO("CNPJORDEM"));
            index1.Columns.Add(new DataTableColumnVO("CNPJDV"));
            index1.Columns.Add(new DataTableColumnVO("KIND"));
            index1.Columns.Add(new DataTableColumnVO("TPAMB"));

            // On SQL Server the index also carries non-key INCLUDE columns, so the Columns list
            // grows from 9 to 17 entries: the 9 keys plus 8 included columns.
            if (IsSQLServer)
            {
                index1.Columns.Add(new DataTableColumnVO("ACCESSKEY"));
                index1.Columns.Add(new DataTableColumnVO("STATISTICSDATE"));
                index1.Columns.Add(new DataTableColumnVO("EMISSIONDATE"));
                index1.Columns.Add(new DataTableColumnVO("PROCESSED"));
                index1.Columns.Add(new DataTableColumnVO("ABORTED"));
                index1.Columns.Add(new DataTableColumnVO("CUF"));
                index1.Columns.Add(new DataTableColumnVO("EMISSIONTYPE"));
                index1.Columns.Add(new DataTableColumnVO("STATISTICSID"));   

                // The INCLUDE clause stores the listed columns in the index leaf level, so a query
                // that filters on the key prefix and reads only these columns can be answered from
                // the index without touching the base rows.
                index1.ScriptCreate = @" CREATE NONCLUSTERED INDEX [TBSTATISTICS_IDX1] ON [DBO].[TBSTATISTICS](
                                                    [DOCTYPE] ASC,
                                                    [MODEL] ASC,
                                                    [SERIE] ASC,
                                                    [DOCNUM] ASC,
                                                    [CNPJBASE] ASC,
                                                    [CNPJORDEM] ASC,
                                                    [CNPJDV] ASC,
                                                    [KIND] ASC,
                                                    [TPAMB] ASC)
                                             INCLUDE(
                                                     [ACCESSKEY],
                                                     [STATISTICSDATE],
                                                     [EMISSIONDATE],
                                                     [PROCESSED],
                                                     [ABORTED],
                                                     [CUF],
                                                     [EMISSIONTYPE],
                                                     [STATISTICSID])
                                             WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF,
                                                  DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY];";
            }
            else
            {
                // The portable form has only the nine key columns and no options, which matches
                // the Columns list when IsSQLServer is false.
                index1.ScriptCreate = "CREATE INDEX TBSTATISTICS_IDX1 ON TBSTATISTICS (DOCTYPE, MODEL, SERIE, DOCNUM, CNPJBASE, CNPJORDEM, CNPJDV, KIND, TPAMB)";
            }

            // Indexes are added to the table in the order they are built, so IDX1 comes first in
            // Indexs.
            table.Indexs.Add(index1);

            // A short three-column key; unlike the other TBSTATISTICS indexes it has no INCLUDE
            // part on either engine, so its Columns list is the same on both.
            DataTableIndexVO index2 = new DataTableIndexVO("TBSTATISTICS_IDX2");
            index2.Columns.Add(new DataTableColumnVO("STATISTICSID"));
            index2.Columns.Add(new DataTableColumnVO("PROCESSED"));
            index2.Columns.Add(new DataTableColumnVO("MODEL"));

            // Only the script text differs between engines here; the Columns list built above
            // already matches both variants.
            if (IsSQLServer)
            {
                // FILLFACTOR = 85 leaves about 15 percent free space in each leaf page when the
                // index is built, which gives later inserts room before pages split. The ON clause
                // names the filegroup the index is created on.
                index2.ScriptCreate = @" CREATE NONCLUSTERED INDEX[TBSTATISTICS_IDX2] ON [DB_SCHEMA].[TBSTATISTICS](
                                                [STATISTICSID] ASC,
                                                [PROCESSED] ASC,
	                                            [MODEL] ASC)
                                         WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, 
                                              ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 85) ON[eFormsData]";
            }
            else
            {
                // Same three key columns in the same order as the SQL Server script, without any
                // storage options.
                index2.ScriptCreate = "CREATE INDEX TBSTATISTICS_IDX2 ON TBSTATISTICS(STATISTICSID, PROCESSED, MODEL)";
            }

            table.Indexs.Add(index2);

            // Keyed by DOCTYPE, TPAMB and the two date columns, so a lookup that fixes DOCTYPE and
            // TPAMB can seek and then scan a date range in order.
            DataTableIndexVO index3 = new DataTableIndexVO("TBSTATISTICS_IDX3");
            index3.Columns.Add(new DataTableColumnVO("DOCTYPE"));
            index3.Columns.Add(new DataTableColumnVO("TPAMB"));
            index3.Columns.Add(new DataTableColumnVO("STATISTICSDATE"));
            index3.Columns.Add(new DataTableColumnVO("EMISSIONDATE"));

            // SQL Server adds ten INCLUDE columns after the four keys, so the Columns list holds
            // 14 entries here against 4 on other engines.
            if (IsSQLServer)
            {
                index3.Columns.Add(new DataTableColumnVO("ACCESSKEY"));
                index3.Columns.Add(new DataTableColumnVO("MODEL"));
                index3.Columns.Add(new DataTableColumnVO("SERIE"));
                index3.Columns.Add(new DataTableColumnVO("DOCNUM"));
                index3.Columns.Add(new DataTableColumnVO("CNPJBASE"));
                index3.Columns.Add(new DataTableColumnVO("CNPJORDEM"));
                index3.Columns.Add(new DataTableColumnVO("CNPJDV"));
                index3.Columns.Add(new DataTableColumnVO("KIND"));
                index3.Columns.Add(new DataTableColumnVO("PROCESSED"));
                index3.Columns.Add(new DataTableColumnVO("ABORTED"));

                // The included columns cover the document identifiers and the PROCESSED and
                // ABORTED flags, so date-range reads that return them need no lookup into the base
                // table.
                index3.ScriptCreate = @" CREATE NONCLUSTERED INDEX [TBSTATISTICS_IDX3] ON [DBO].[TBSTATISTICS](
                                                    [DOCTYPE] ASC,
                                                    [TPAMB] ASC,
                                                    [STATISTICSDATE] ASC,
                                                    [EMISSIONDATE] ASC)
                                             INCLUDE(
                                                     [ACCESSKEY],
                                                     [MODEL],
                                                     [SERIE],
                                                     [DOCNUM],
                                                     [CNPJBASE],
                                                     [CNPJORDEM],
                                                     [CNPJDV],
                                                     [KIND],
                                                     [PROCESSED],
                                                     [ABORTED])
                                             WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF,
                                                  DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY];";
            }
            else
            {
                // Four key columns only; the order must match the first four Columns entries.
                index3.ScriptCreate = "CREATE INDEX TBSTATISTICS_IDX3 ON TBSTATISTICS (DOCTYPE, TPAMB, STATISTICSDATE, EMISSIONDATE)";
            }

            table.Indexs.Add(index3);

            // Keyed with DOCTYPE first and then the three CNPJ parts, SERIE, DOCNUM, CUF and
            // TPAMB; a B-tree seek needs the leading columns, so a filter on the CNPJ parts alone
            // cannot seek this index but can seek IDX5.
            DataTableIndexVO index4 = new DataTableIndexVO("TBSTATISTICS_IDX4");
            index4.Columns.Add(new DataTableColumnVO("DOCTYPE"));
            index4.Columns.Add(new DataTableColumnVO("CNPJBASE"));
            index4.Columns.Add(new DataTableColumnVO("CNPJORDEM"));
            index4.Columns.Add(new DataTableColumnVO("CNPJDV"));
            index4.Columns.Add(new DataTableColumnVO("SERIE"));
            index4.Columns.Add(new DataTableColumnVO("DOCNUM"));
            index4.Columns.Add(new DataTableColumnVO("CUF"));
            index4.Columns.Add(new DataTableColumnVO("TPAMB"));

            // Five INCLUDE columns on SQL Server, giving 8 keys plus 5 = 13 Columns entries; other
            // engines keep the 8 keys.
            if (IsSQLServer)
            {
                index4.Columns.Add(new DataTableColumnVO("ACCESSKEY"));
                index4.Columns.Add(new DataTableColumnVO("STATISTICSDATE"));
                index4.Columns.Add(new DataTableColumnVO("EMISSIONDATE"));
                index4.Columns.Add(new DataTableColumnVO("PROCESSED"));
                index4.Columns.Add(new DataTableColumnVO("ABORTED"));

                index4.ScriptCreate = @" CREATE NONCLUSTERED INDEX [TBSTATISTICS_IDX4] ON [DBO].[TBSTATISTICS](
                                                    [DOCTYPE] ASC,
                                                    [CNPJBASE] ASC,
                                                    [CNPJORDEM] ASC,
                                                    [CNPJDV] ASC,
                                                    [SERIE] ASC,
                                                    [DOCNUM] ASC,
                                                    [CUF] ASC,
                                                    [TPAMB] ASC)
                                             INCLUDE(
                                                     [ACCESSKEY],
                                                     [STATISTICSDATE],
                                                     [EMISSIONDATE],
                                                     [PROCESSED],
                                                     [ABORTED])
                                             WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF,
                                                  DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            }
            else
            {
                // Eight key columns in the same order as the SQL Server key list.
                index4.ScriptCreate = "CREATE INDEX TBSTATISTICS_IDX4 ON TBSTATISTICS (DOCTYPE, CNPJBASE, CNPJORDEM, CNPJDV, SERIE, DOCNUM, CUF, TPAMB)";
            }

            table.Indexs.Add(index4);

            // Same columns as IDX4's first keys but led by CNPJBASE, CNPJORDEM and CNPJDV, so a
            // lookup by those three parts alone can seek this index.
            DataTableIndexVO index5 = new DataTableIndexVO("TBSTATISTICS_IDX5");
            index5.Columns.Add(new DataTableColumnVO("CNPJBASE"));
            index5.Columns.Add(new DataTableColumnVO("CNPJORDEM"));
            index5.Columns.Add(new DataTableColumnVO("CNPJDV"));
            index5.Columns.Add(new DataTableColumnVO("SERIE"));
            index5.Columns.Add(new DataTableColumnVO("DOCNUM"));
            index5.Columns.Add(new DataTableColumnVO("DOCTYPE"));
            index5.Columns.Add(new DataTableColumnVO("TPAMB"));

            // This index carries the widest INCLUDE list of the table: 14 included columns, so
            // Columns has 7 + 14 = 21 entries on SQL Server and 7 elsewhere.
            if (IsSQLServer)
            {
                index5.Columns.Add(new DataTableColumnVO("MODEL"));
                index5.Columns.Add(new DataTableColumnVO("KIND"));
                index5.Columns.Add(new DataTableColumnVO("CUF"));
                index5.Columns.Add(new DataTableColumnVO("EMISSIONTYPE"));
                index5.Columns.Add(new DataTableColumnVO("EMISSIONDATE"));
                index5.Columns.Add(new DataTableColumnVO("STATISTICSDATE"));
                index5.Columns.Add(new DataTableColumnVO("ABORTED"));
                index5.Columns.Add(new DataTableColumnVO("PROCESSED"));
                index5.Columns.Add(new DataTableColumnVO("ACCESSKEY"));
                index5.Columns.Add(new DataTableColumnVO("CNPJSTR"));
                index5.Columns.Add(new DataTableColumnVO("CNPJDESTSTR"));
                index5.Columns.Add(new DataTableColumnVO("CNPJDESTBASE"));
                index5.Columns.Add(new DataTableColumnVO("CNPJDESTORDEM"));
                index5.Columns.Add(new DataTableColumnVO("CNPJDESTDV"));

                // The included CNPJSTR and CNPJDEST columns are stored only at the leaf level, so
                // they can be returned by reads through this index but are not part of its sort
                // order.
                index5.ScriptCreate = @" CREATE NONCLUSTERED INDEX [TBSTATISTICS_IDX5] ON [DBO].[TBSTATISTICS](
                                                    [CNPJBASE] ASC,
                                                    [CNPJORDEM] ASC,
                                                    [CNPJDV] ASC,
                                                    [SERIE] ASC,
                                                    [DOCNUM] ASC,
                                                    [DOCTYPE] ASC,
                                                    [TPAMB] ASC)
                                             INCLUDE(
                                                     [MODEL],
                                                     [KIND],
                                                     [CUF],
                                                     [EMISSIONTYPE],
                                                     [EMISSIONDATE],
                                                     [STATISTICSDATE],
                                                     [ABORTED],
                                                     [PROCESSED],
                                                     [ACCESSKEY],
                                                     [CNPJSTR],
                                                     [CNPJDESTSTR],
                                                     [CNPJDESTBASE],
                                                     [CNPJDESTORDEM],
                                                     [CNPJDESTDV])
                                             WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF,
                                                  DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            }
            else
            {
                // Seven key columns, matching the first seven Columns entries and the SQL Server
                // key order.
                index5.ScriptCreate = "CREATE INDEX TBSTATISTICS_IDX5 ON TBSTATISTICS (CNPJBASE, CNPJORDEM, CNPJDV, SERIE, DOCNUM, DOCTYPE, TPAMB)";
            }

            table.Indexs.Add(index5);

            // IDX6 is built only for engines other than SQL Server; on SQL Server TBSTATISTICS
            // ends up with five indexes and on the rest with six.
            if (!IsSQLServer)
            {
                DataTableIndexVO index6 = new DataTableIndexVO("TBSTATISTICS_IDX6");
                index6.Columns.Add(new DataTableColumnVO("EMISSIONDATE"));
                index6.Columns.Add(new DataTableColumnVO("MODEL"));
                index6.Columns.Add(new DataTableColumnVO("TPAMB"));

                index6.ScriptCreate = "CREATE INDEX TBSTATISTICS_IDX6 ON TBSTATISTICS(EMISSIONDATE, MODEL, TPAMB)";

                table.Indexs.Add(index6); 
            }

            // The table is appended last, after its index list is filled.
            Tables.Add(table);
        }


        /// <summary>
        /// Describes TBSTATISTICSCONSULT with one two-column index on CONSULTDATE and PROCSTATUS,
        /// the same columns and order on both engines.
        /// </summary>
        public void AddTBStatisticsConsult(string connectionXml)
        {
            DataTableVO table = new DataTableVO("TBSTATISTICSCONSULT", connectionXml);

            DataTableIndexVO index1 = new DataTableIndexVO("TBSTATISTICSCONSULT_IDX1");
            index1.Columns.Add(new DataTableColumnVO("CONSULTDATE"));
            index1.Columns.Add(new DataTableColumnVO("PROCSTATUS"));

            // Only the script differs by engine; the Columns list above serves both.
            if (IsSQLServer)
            {
                // A plain two-key nonclustered index with no INCLUDE part, created on the
                // filegroup named in the ON clause.
                index1.ScriptCreate = @"CREATE NONCLUSTERED INDEX [TBSTATISTICSCONSULT_IDX1] ON [DB_SCHEMA].[TBSTATISTICSCONSULT](
	                                           [CONSULTDATE] ASC,
	                                           [PROCSTATUS] ASC)
                                        WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                              DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [eFormsData]";
            }
            else
            {
                // Portable form with the same key order as the Columns list.
                index1.ScriptCreate = "CREATE INDEX TBSTATISTICSCONSULT_IDX1 ON TBSTATISTICSCONSULT (CONSULTDATE, PROCSTATUS)";
            }

            table.Indexs.Add(index1);

            // One table entry per call; calling the method twice appends two entries with the same
            // name.
            Tables.Add(table);
        }

        /// <summary>
        /// Describes TBTHREADJOB with two single-column indexes, one on INSTANCEID and one on
        /// COLDINSTANCEID, present on both engines.
        /// </summary>
        public void AddTBThreadJob(string connectionXml)
        {
            DataTableVO table = new DataTableVO("TBTHREADJOB", connectionXml);

            // Single key column, so the Columns list has one entry on either engine.
            DataTableIndexVO index1 = new DataTableIndexVO("FK_TBTHREADJOB_1");
            index1.Columns.Add(new DataTableColumnVO("INSTANCEID"));
            
            if (IsSQLServer)
            {
                // Built by concatenating lines with \r\n so the generated script keeps its line
                // breaks; SQL Server treats that whitespace as ordinary spacing.
                index1.ScriptCreate = "CREATE NONCLUSTERED INDEX[FK_TBTHREADJOB_1] ON [DB_SCHEMA].[TBTHREADJOB](\r\n" +
                                    "                                               [INSTANCEID] ASC)\r\n" +
                                    "                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, \r\n" +
                                    "                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                // Same single column without options for non-SQL Server engines.
                index1.ScriptCreate = "CREATE INDEX FK_TBTHREADJOB_1 ON TBTHREADJOB(INSTANCEID)";
            }

            table.Indexs.Add(index1);

            // The second index follows the same pattern as the first, differing only in its name
            // and its COLDINSTANCEID column.
            DataTableIndexVO index2 = new DataTableIndexVO("FK_TBTHREADJOB_2");
            index2.Columns.Add(new DataTableColumnVO("COLDINSTANCEID"));

            if (IsSQLServer)
            {
                index2.ScriptCreate = "CREATE NONCLUSTERED INDEX[FK_TBTHREADJOB_2] ON [DB_SCHEMA].[TBTHREADJOB](\r\n" +
                                    "                                               [COLDINSTANCEID] ASC)\r\n" +
                                    "                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, \r\n" +
                                    "                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                index2.ScriptCreate = "CREATE INDEX FK_TBTHREADJOB_2 ON TBTHREADJOB(COLDINSTANCEID)";
            }

            table.Indexs.Add(index2);

            // Both indexes are attached before the table is appended.
            Tables.Add(table);
        }

        /// <summary>
        /// TBUSER is described with no indexes at all, so its Indexs list stays as the constructor
        /// leaves it.
        /// </summary>
        public void AddTBUser(string connectionXml)
        {
            DataTableVO table = new DataTableVO("TBUSER", connectionXml);

            // Appended even without indexes, so TBUSER still appears in Tables.
            Tables.Add(table);
        }

        /// <summary>
        /// Describes TBUSERGROUP with two single-column indexes, on USERID and on GROUPID, so each
        /// column can be looked up on its own.
        /// </summary>
        public void AddTBUserGroup(string connectionXml)
        {
            DataTableVO table = new DataTableVO("TBUSERGROUP", connectionXml);

            // A lookup by USERID seeks this index; GROUPID has its own index below because a
            // single-column index on USERID cannot serve a GROUPID filter.
            DataTableIndexVO index1 = new DataTableIndexVO("FK_TBUSERGROUP_1");
            index1.Columns.Add(new DataTableColumnVO("USERID"));

            // SQL Server script with explicit options; the key column matches the single Columns
            // entry.
            if (IsSQLServer)
            {
                index1.ScriptCreate = "CREATE NONCLUSTERED INDEX[FK_TBUSERGROUP_1] ON [DB_SCHEMA].[TBUSERGROUP](\r\n" +
                                    "                                               [USERID] ASC)\r\n" +
                                    "                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, \r\n" +
                                    "                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                index1.ScriptCreate = "CREATE INDEX FK_TBUSERGROUP_1 ON TBUSERGROUP(USERID)";
            }

            table.Indexs.Add(index1);

            // Index on GROUPID, built exactly like the USERID one.
            DataTableIndexVO index2 = new DataTableIndexVO("FK_TBUSERGROUP_2");
            index2.Columns.Add(new DataTableColumnVO("GROUPID"));

            if (IsSQLServer)
            {
                index2.ScriptCreate = "CREATE NONCLUSTERED INDEX[FK_TBUSERGROUP_2] ON [DB_SCHEMA].[TBUSERGROUP](\r\n" +
                                    "                                                [GROUPID] ASC)\r\n" +
                                    "                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, \r\n" +
                                    "                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                index2.ScriptCreate = "CREATE INDEX FK_TBUSERGROUP_2 ON TBUSERGROUP(GROUPID)";
            }

            table.Indexs.Add(index2);

            // The table is appended with both indexes attached.
            Tables.Add(table);
        }

        /// <summary>
        /// Describes TBWAYCONNECTION, whose only index exists on SQL Server; on other engines the
        /// table is appended with no indexes.
        /// </summary>
        public void AddTBWayConnection(string connectionXml)
        {
            DataTableVO table = new DataTableVO("TBWAYCONNECTION", connectionXml);

            // The whole index, Columns and script alike, is built inside this branch, so nothing
            // is added to Indexs when IsSQLServer is false.
            if (IsSQLServer)
            {
                DataTableIndexVO index1 = new DataTableIndexVO("FK_TBWAYCONNECTION_1");
                index1.Columns.Add(new DataTableColumnVO("ID"));

                index1.ScriptCreate = "CREATE NONCLUSTERED INDEX[FK_TBWAYCONNECTION_1] ON [DB_SCHEMA].[TBWAYCONNECTION](\r\n" +
                                    "                                               [ID] ASC)\r\n" +
                                    "                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, \r\n" +
                                    "                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";

                table.Indexs.Add(index1);
            }

            // Appended in both cases, with one index on SQL Server and none elsewhere.
            Tables.Add(table);
        }

        /// <summary>
        /// Describes TBWAYDOCUMENT with three indexes: a composite on LOGDOCID and STATUS, a
        /// single-column one on LOGDOCID and one on WAYID.
        /// </summary>
        public void AddTBWayDocument(string connectionXml)
        {
            DataTableVO table = new DataTableVO("TBWAYDOCUMENT", connectionXml);

            // LOGDOCID leads the key, so a filter on LOGDOCID alone or on LOGDOCID plus STATUS can
            // seek this index.
            DataTableIndexVO index1 = new DataTableIndexVO("IX_TBWAYDOCUMENT_1");
            index1.Columns.Add(new DataTableColumnVO("LOGDOCID"));
            index1.Columns.Add(new DataTableColumnVO("STATUS"));

            if (IsSQLServer)
            {
                // FILLFACTOR = 85 keeps about 15 percent free space per leaf page at build time;
                // the two key columns match the Columns list in order.
                index1.ScriptCreate = "CREATE NONCLUSTERED INDEX[IX_TBWAYDOCUMENT_1] ON [DB_SCHEMA].[TBWAYDOCUMENT](\r\n" +
                                    "                                               [LOGDOCID] ASC,\r\n" +
                                    "                                               [STATUS] ASC)\r\n" +
                                    "                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, \r\n" +
                                    "                                             ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 85) ON[PRIMARY]";
            }
            else
            {
                // Portable two-column form in the same key order.
                index1.ScriptCreate = " CREATE INDEX IX_TBWAYDOCUMENT_1 ON TBWAYDOCUMENT(LOGDOCID, STATUS)";
            }

            table.Indexs.Add(index1);


            // A second index whose single key is LOGDOCID, separate from the composite index
            // above; both are added to Indexs under different names.
            DataTableIndexVO index2 = new DataTableIndexVO("FK_TBWAYDOCUMENT_1");
            index2.Columns.Add(new DataTableColumnVO("LOGDOCID"));

            if (IsSQLServer)
            {
                // The \t in the second line is whitespace inside the script; the ON clause sets
                // the filegroup.
                index2.ScriptCreate = "CREATE NONCLUSTERED INDEX[FK_TBWAYDOCUMENT_1] ON [DB_SCHEMA].[TBWAYDOCUMENT](\r\n" +
                                    "\t                                           [LOGDOCID] ASC)\r\n" +
                                    "                                        WITH(PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, \r\n" +
                                    "                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON[eFormsData]";
            }
            else
            {
                index2.ScriptCreate = " CREATE INDEX FK_TBWAYDOCUMENT_1 ON TBWAYDOCUMENT(LOGDOCID)";
            }

            table.Indexs.Add(index2);

            // Single-column index on WAYID, the only index here where WAYID is the leading key.
            DataTableIndexVO index3 = new DataTableIndexVO("FK_TBWAYDOCUMENT_2");
            index3.Columns.Add(new DataTableColumnVO("WAYID"));

            if (IsSQLServer)
            {
                index3.ScriptCreate = "CREATE NONCLUSTERED INDEX[FK_TBWAYDOCUMENT_2] ON [DB_SCHEMA].[TBWAYDOCUMENT](\r\n" +
                                    "                                               [WAYID] ASC)\r\n" +
                                    "                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, \r\n" +
                                    "                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[eFormsData]";
            }
            else
            {
                index3.ScriptCreate = "CREATE INDEX FK_TBWAYDOCUMENT_2 ON TBWAYDOCUMENT(WAYID)";
            }

            table.Indexs.Add(index3);

            // All three indexes are attached in build order before the table is appended.
            Tables.Add(table);
        }

        /// <summary>
        /// Describes TBDFEMANIFESTATION with three indexes: KIND plus STATUS, INSTANCEID alone, and
        /// STATUS alone.
        /// </summary>
        public void AddTBDFeManifestation(string connectionXml)
        {
            DataTableVO table = new DataTableVO("TBDFEMANIFESTATION", connectionXml);

            // KIND leads this key, so a filter on STATUS alone cannot seek it; IDX_3 below covers
            // that case.
            DataTableIndexVO index1 = new DataTableIndexVO("IX_TBDFEMANIFESTATION_1");
            index1.Columns.Add(new DataTableColumnVO("KIND"));
            index1.Columns.Add(new DataTableColumnVO("STATUS"));

            if (IsSQLServer)
            {
                // This script has no ON clause, so SQL Server creates the index on its default
                // placement for the table.
                index1.ScriptCreate = "CREATE NONCLUSTERED INDEX[IX_TBDFEMANIFESTATION_1] ON [DB_SCHEMA].[TBDFEMANIFESTATION](\r\n" +
                                    "                                               [KIND] ASC,\r\n" +
                                    "                                               [STATUS] ASC)\r\n" +
                                    "                                        WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON)";
            }
            else
            {
                index1.ScriptCreate = " CREATE INDEX IX_TBDFEMANIFESTATION_1 ON TBDFEMANIFESTATION(KIND, STATUS)";
            }

            table.Indexs.Add(index1);

            // Single-column index on INSTANCEID, built the same way on both engines apart from the
            // script text.
            DataTableIndexVO index2 = new DataTableIndexVO("IX_TBDFEMANIFESTATION_2");
            index2.Columns.Add(new DataTableColumnVO("INSTANCEID"));

            if (IsSQLServer)
            {
                index2.ScriptCreate = "CREATE NONCLUSTERED INDEX[IX_TBDFEMANIFESTATION_2] ON [DB_SCHEMA].[TBDFEMANIFESTATION](\r\n" +
                                    "\t                                           [INSTANCEID] ASC)\r\n" +
                                    "                                        WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON)";
            }
            else
            {
                index2.ScriptCreate = " CREATE INDEX IX_TBDFEMANIFESTATION_2 ON TBDFEMANIFESTATION(INSTANCEID)";
            }

            table.Indexs.Add(index2);

            // STATUS alone as key, giving STATUS lookups a seekable index where
            // IX_TBDFEMANIFESTATION_1 has it only as its second column.
            DataTableIndexVO index3 = new DataTableIndexVO("IX_TBDFEMANIFESTATION_3");
            index3.Columns.Add(new DataTableColumnVO("STATUS"));

            if (IsSQLServer)
            {
                index3.ScriptCreate = "CREATE NONCLUSTERED INDEX[IX_TBDFEMANIFESTATION_3] ON [DB_SCHEMA].[TBDFEMANIFESTATION](\r\n" +
                                    "                                               [STATUS] ASC)\r\n" +
                                    "                                        WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON)";
            }
            else
            {
                index3.ScriptCreate = "CREATE INDEX IX_TBDFEMANIFESTATION_3 ON TBDFEMANIFESTATION(STATUS)";
            }

            table.Indexs.Add(index3);

            // The table is appended with its three indexes in the order they were built.
            Tables.Add(table);
        }
    }
}
