/*
 * Builds in-memory descriptions of database tables and their secondary indexes, then appends each
 * description to the class's Tables list. Each method creates one DataTableVO from a table name
 * and the caller's connection XML. It then attaches DataTableIndexVO entries, each holding one
 * column and a CREATE INDEX script, and adds the table. The IsSQLServer flag chooses between two
 * script forms: a bracketed SQL Server form with explicit index options, or a plain CREATE INDEX
 * form. Some indexes exist only in the SQL Server branch. The methods touch no shared state beyond
 * Tables and IsSQLServer.
 */
namespace JalvaTec.eForms.Services.Business.IndexTool
{
    public partial class DataTableBuild
    {
        /// <summary>
        /// Describes TBNDDJOB with single-column indexes. It adds eleven when IsSQLServer is true
        /// and ten otherwise, because the MDFEFORMULARYSETTINGSID index is built only in the SQL
        /// Server branch. Every index follows the same four steps: construct it by name, add its
        /// one column, set the script for the current database type, and attach it to the table.
        /// </summary>
        public void AddTBTorrelioJob(string connectionXml)
        {
            // connectionXml is handed straight to the table object; this method does not read or
            // check it, so an empty or null value is passed on as given.
            DataTableVO table = new DataTableVO("TBNDDJOB", connectionXml);

            // The name given here must match the name inside both scripts below, since the same
            // index is described once as data and once as SQL text.
            DataTableIndexVO index = new DataTableIndexVO("FK_TBNDDJOB_1");
            index.Columns.Add(new DataTableColumnVO("DYNAMICFIELDID"));
            if (IsSQLServer)
            {
                // The SQL Server script qualifies the table with the literal [DB_SCHEMA] text and
                // places the index on the PRIMARY filegroup. It also spells out each option, so
                // the index is built offline with row and page locks allowed. The string is
                // verbatim, so its line breaks and indentation become part of the script.
                index.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBNDDJOB_1] ON [DB_SCHEMA].[TBNDDJOB](
                                               [DYNAMICFIELDID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF,
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                // The other branch uses portable CREATE INDEX syntax with no schema, brackets or
                // options, so the table name resolves in whatever schema the executing connection
                // uses by default.
                index.ScriptCreate = "CREATE INDEX FK_TBNDDJOB_1 ON TBNDDJOB(DYNAMICFIELDID)";
            }
            // Indexes go into table.Indexs in creation order, so FK_TBNDDJOB_1 through
            // FK_TBNDDJOB_9 precede the two indexes added further down.
            table.Indexs.Add(index);

            DataTableIndexVO index2 = new DataTableIndexVO("FK_TBNDDJOB_2");
            index2.Columns.Add(new DataTableColumnVO("INPUTCONNECTIONID"));
            if (IsSQLServer)
            {
                index2.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBNDDJOB_2] ON [DB_SCHEMA].[TBNDDJOB](
                                               [INPUTCONNECTIONID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                // The doubled spaces here and in several later plain scripts are ordinary
                // whitespace to SQL and do not change the statement.
                index2.ScriptCreate = "CREATE INDEX FK_TBNDDJOB_2 ON  TBNDDJOB(INPUTCONNECTIONID)";
            }
            table.Indexs.Add(index2);

            DataTableIndexVO index3 = new DataTableIndexVO("FK_TBNDDJOB_3");
            index3.Columns.Add(new DataTableColumnVO("NDDLINKCOMPONENTID"));
            if (IsSQLServer)
            {
                index3.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBNDDJOB_3] ON [DB_SCHEMA].[TBNDDJOB](
                                               [NDDLINKCOMPONENTID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                index3.ScriptCreate = "CREATE INDEX  FK_TBNDDJOB_3 ON  TBNDDJOB(NDDLINKCOMPONENTID)";
            }
            table.Indexs.Add(index3);

            DataTableIndexVO index4 = new DataTableIndexVO("FK_TBNDDJOB_4");
            index4.Columns.Add(new DataTableColumnVO("CLEARABLEFIELDSID"));
            if (IsSQLServer)
            {
                index4.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBNDDJOB_4] ON [DB_SCHEMA].[TBNDDJOB](
                                               [CLEARABLEFIELDSID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                index4.ScriptCreate = "CREATE INDEX FK_TBNDDJOB_4 ON TBNDDJOB(CLEARABLEFIELDSID)";
            }
            table.Indexs.Add(index4);

            DataTableIndexVO index5 = new DataTableIndexVO("FK_TBNDDJOB_5");
            index5.Columns.Add(new DataTableColumnVO("THREADID"));
            if (IsSQLServer)
            {
                index5.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBNDDJOB_5] ON [DB_SCHEMA].[TBNDDJOB](
                                               [THREADID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                index5.ScriptCreate = "CREATE INDEX  FK_TBNDDJOB_5 ON  TBNDDJOB(THREADID)";
            }
            table.Indexs.Add(index5);

            DataTableIndexVO index6 = new DataTableIndexVO("FK_TBNDDJOB_6");
            index6.Columns.Add(new DataTableColumnVO("FORMULARYSETTINGSID"));
            if (IsSQLServer)
            {
                index6.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBNDDJOB_6] ON [DB_SCHEMA].[TBNDDJOB](
                                               [FORMULARYSETTINGSID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                index6.ScriptCreate = "CREATE INDEX FK_TBNDDJOB_6 ON  TBNDDJOB(FORMULARYSETTINGSID)";
            }
            table.Indexs.Add(index6);

            DataTableIndexVO index7 = new DataTableIndexVO("FK_TBNDDJOB_7");
            index7.Columns.Add(new DataTableColumnVO("B2BEMAILACCOUNTID"));
            if (IsSQLServer)
            {
                index7.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBNDDJOB_7] ON [DB_SCHEMA].[TBNDDJOB](
                                               [B2BEMAILACCOUNTID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                // The leading space in this script is likewise only whitespace before CREATE.
                index7.ScriptCreate = " CREATE INDEX  FK_TBNDDJOB_7 ON  TBNDDJOB(B2BEMAILACCOUNTID)";
            }
            table.Indexs.Add(index7);

            DataTableIndexVO index8 = new DataTableIndexVO("FK_TBNDDJOB_8");
            index8.Columns.Add(new DataTableColumnVO("B2BBODYSUBJECTID"));
            if (IsSQLServer)
            {
                index8.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBNDDJOB_8] ON [DB_SCHEMA].[TBNDDJOB](
                                               [B2BBODYSUBJECTID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                index8.ScriptCreate = "CREATE INDEX  FK_TBNDDJOB_8 ON  TBNDDJOB(B2BBODYSUBJECTID)";
            }
            table.Indexs.Add(index8);

            DataTableIndexVO index9 = new DataTableIndexVO("FK_TBNDDJOB_9");
            index9.Columns.Add(new DataTableColumnVO("INTEGRATIONID"));
            if (IsSQLServer)
            {
                index9.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBNDDJOB_9] ON [DB_SCHEMA].[TBNDDJOB](
                                               [INTEGRATIONID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                index9.ScriptCreate = "CREATE INDEX FK_TBNDDJOB_9 ON  TBNDDJOB(INTEGRATIONID)";
            }
            table.Indexs.Add(index9);

            // On non-SQL Server databases this block is skipped entirely, so
            // MDFEFORMULARYSETTINGSID gets no index from this method and the list moves from
            // FK_TBNDDJOB_9 straight to FK_TBNDDJOB_10.
            if (IsSQLServer)
            {
                DataTableIndexVO index10 = new DataTableIndexVO("FK_TBNDDJOB_TBMDFEFORMSET");
                index10.Columns.Add(new DataTableColumnVO("MDFEFORMULARYSETTINGSID"));
                // Its name follows a different pattern from the numbered FK_TBNDDJOB_n series, so
                // it does not occupy a number in that sequence.
                index10.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBNDDJOB_TBMDFEFORMSET] ON [DB_SCHEMA].[TBNDDJOB](
                                                [MDFEFORMULARYSETTINGSID] ASC)
                                         WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                              DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
                table.Indexs.Add(index10);
            }

            // The variable is index11 but the index is named FK_TBNDDJOB_10; the SQL Server-only
            // index above took no number, so the numbered series continues at 10.
            DataTableIndexVO index11 = new DataTableIndexVO("FK_TBNDDJOB_10");
            index11.Columns.Add(new DataTableColumnVO("EVENTEXECUTORID"));
            if (IsSQLServer)
            {
                index11.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBNDDJOB_10] ON [DB_SCHEMA].[TBNDDJOB](
                                               [EVENTEXECUTORID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                index11.ScriptCreate = "CREATE INDEX FK_TBNDDJOB_10 ON  TBNDDJOB(EVENTEXECUTORID)";
            }
            table.Indexs.Add(index11);

            // The table is added to Tables only after all of its indexes are attached.
            Tables.Add(table);
        }

        /// <summary>
        /// Describes TBNDDLINKCOMPONENT with two single-column indexes, on OUTPUTID and on GROUPID.
        /// Both are created for either database type, each with its own script form.
        /// </summary>
        public void AddTBTorrelioLinkComponent(string connectionXml)
        {
            DataTableVO table = new DataTableVO("TBNDDLINKCOMPONENT", connectionXml);

            DataTableIndexVO index = new DataTableIndexVO("FK_TBNDDLINKCOMPONENT_1");
            index.Columns.Add(new DataTableColumnVO("OUTPUTID"));
            if (IsSQLServer)
            {
                index.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBNDDLINKCOMPONENT_1] ON [DB_SCHEMA].[TBNDDLINKCOMPONENT](
                                               [OUTPUTID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                index.ScriptCreate = "CREATE INDEX FK_TBNDDLINKCOMPONENT_1 ON TBNDDLINKCOMPONENT(OUTPUTID)";
            }
            table.Indexs.Add(index);

            DataTableIndexVO index2 = new DataTableIndexVO("IX_TBNDDLINKCOMPONENT_1");
            index2.Columns.Add(new DataTableColumnVO("GROUPID"));
            if (IsSQLServer)
            {
                // Unlike the FK_ scripts, this one omits IGNORE_DUP_KEY and sets FILLFACTOR = 95,
                // so SQL Server fills leaf pages to 95% when building the index, leaving 5% free
                // for later inserts on GROUPID.
                index2.ScriptCreate = @"CREATE NONCLUSTERED INDEX [IX_TBNDDLINKCOMPONENT_1] ON [DB_SCHEMA].[TBNDDLINKCOMPONENT]
                    (
	                    [GROUPID] ASC
                    )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 95) ON [PRIMARY]";
            }
            else
            {
                // The non-SQL Server form carries no fill factor, so that database's default page
                // fill applies.
                index2.ScriptCreate = "CREATE INDEX IX_TBNDDLINKCOMPONENT_1 ON  TBNDDLINKCOMPONENT (GROUPID)";
            }
            table.Indexs.Add(index2);

            Tables.Add(table);
        }

        /// <summary>
        /// Describes TBNFECONNECTION. On SQL Server it gets one nonclustered index on ID; on any
        /// other database type the table is added with an empty index list.
        /// </summary>
        public void AddTBNfeConnection(string connectionXml)
        {
            DataTableVO table = new DataTableVO("TBNFECONNECTION", connectionXml);

            if (IsSQLServer)
            {
                // The variable is named index2 although it is the only index this method creates.
                DataTableIndexVO index2 = new DataTableIndexVO("FK_TBNFECONNECTION_1");
                index2.Columns.Add(new DataTableColumnVO("ID"));
                // The script follows the same option set as the TBNDDJOB indexes, so the index is
                // on the PRIMARY filegroup under the [DB_SCHEMA] qualifier.
                index2.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBNFECONNECTION_1] ON [DB_SCHEMA].[TBNFECONNECTION](
                                               [ID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
                table.Indexs.Add(index2);
            }
            Tables.Add(table);
        }

        /// <summary>
        /// Records TBPARAMETERS with no indexes for either database type, so only the table name
        /// and connection XML go into Tables.
        /// </summary>
        public void AddTBParameters(string connectionXml)
        {
            DataTableVO table = new DataTableVO("TBPARAMETERS", connectionXml);
            Tables.Add(table);
        }

        /// <summary>
        /// Describes TBPRINTER with one index on DRIVERID, scripted per database type in the same
        /// way as the other FK_ indexes.
        /// </summary>
        public void AddTBPrinter(string connectionXml)
        {
            DataTableVO table = new DataTableVO("TBPRINTER", connectionXml);

            DataTableIndexVO index = new DataTableIndexVO("FK_TBPRINTER_1");
            index.Columns.Add(new DataTableColumnVO("DRIVERID"));
            if (IsSQLServer)
            {
                index.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBPRINTER_1] ON [DB_SCHEMA].[TBPRINTER](
                                               [DRIVERID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                index.ScriptCreate = "CREATE INDEX FK_TBPRINTER_1 ON TBPRINTER(DRIVERID)";
            }
            table.Indexs.Add(index);
            // As in the other methods, the printer table joins Tables only after its index has
            // been attached.
            Tables.Add(table);
        }
    }
}
