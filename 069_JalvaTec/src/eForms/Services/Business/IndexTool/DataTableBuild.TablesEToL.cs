/*
 * Builds the expected index layout for a group of tables, from TBEVENT to TBLOGDOCMESSAGE, and
 * appends each table to the shared Tables collection of DataTableBuild. Each Add method creates a
 * DataTableVO from a fixed table name and the caller's connectionXml, attaches the indexes that
 * table should carry, and then hands the table to Tables.Add as its last step. Every index lists
 * its key columns in Columns and its DDL in ScriptCreate. The IsSQLServer flag picks between a SQL
 * Server script, with schema, sort order, fill factor and filegroup options, and a bare CREATE
 * INDEX for other databases. The scripts are stored as strings when each method runs, so
 * IsSQLServer must already hold its final value before these methods are called.
 */
namespace JalvaTec.eForms.Services.Business.IndexTool
{
    public partial class DataTableBuild
    {
        /// <summary>
        /// Registers TBEVENT with five indexes on both platforms. In each index the order of
        /// Columns matches the key order of both scripts; for example, IX_TBEVENT_1 holds LOGDOCID,
        /// TPEVENTO, NSEQ and CSTAT in that order in Columns, in the SQL Server script and in the
        /// plain script.
        /// </summary>
        public void AddTBEvent(string connectionXml)
        {
            DataTableVO table = new DataTableVO("TBEVENT", connectionXml);

            DataTableIndexVO index01 = new DataTableIndexVO("IX_TBEVENT_1");
            index01.Columns.Add(new DataTableColumnVO("LOGDOCID"));
            index01.Columns.Add(new DataTableColumnVO("TPEVENTO"));
            index01.Columns.Add(new DataTableColumnVO("NSEQ"));
            index01.Columns.Add(new DataTableColumnVO("CSTAT"));
            // In the SQL Server branch the index goes to the eFormsData filegroup with FILLFACTOR
            // 90, which leaves about a tenth of each leaf page free when the index is built. The
            // other branch sets no options, so that database's defaults apply.
            if (IsSQLServer)
            {
                index01.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBEVENT_1] ON [DB_SCHEMA].[TBEVENT](
                                               [LOGDOCID] ASC,
                                               [TPEVENTO] ASC,
	                                           [NSEQ] ASC,
	                                           [CSTAT] ASC)
                                        WITH(PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 90) ON[eFormsData]";
            }
            else
            {
                index01.ScriptCreate = "CREATE INDEX IX_TBEVENT_1 ON TBEVENT(LOGDOCID, TPEVENTO, NSEQ, CSTAT)";
            }
            table.Indexs.Add(index01);

            // EVENTDATE is the leading key here and is also the only key of IX_TBEVENT_3 below.
            // The two are kept as separate entries, each with its own name and scripts.
            DataTableIndexVO index02 = new DataTableIndexVO("IX_TBEVENT_2");
            index02.Columns.Add(new DataTableColumnVO("EVENTDATE"));
            index02.Columns.Add(new DataTableColumnVO("CSTAT"));
            if (IsSQLServer)
            {
                index02.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBEVENT_2] ON [DB_SCHEMA].[TBEVENT](
	                                           [EVENTDATE] ASC,
	                                           [CSTAT] ASC)
                                        WITH(PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 90) ON[eFormsData]";
            }
            else
            {
                index02.ScriptCreate = "CREATE INDEX IX_TBEVENT_2 ON TBEVENT(EVENTDATE, CSTAT)";
            }
            table.Indexs.Add(index02);

            // FK_TBEVENT_1 has PROCESSDATAID as its only key column on both platforms.
            DataTableIndexVO index03 = new DataTableIndexVO("FK_TBEVENT_1");
            index03.Columns.Add(new DataTableColumnVO("PROCESSDATAID"));
            // Only SQL Server adds EVENTID, TPEVENTO and NSEQ. Each is constructed with true, and
            // these are the same columns the script lists under INCLUDE. The other script has no
            // INCLUDE, so Columns holds four entries on SQL Server and one elsewhere.
            if (IsSQLServer)
            {
                index03.Columns.Add(new DataTableColumnVO("EVENTID", true));
                index03.Columns.Add(new DataTableColumnVO("TPEVENTO", true));
                index03.Columns.Add(new DataTableColumnVO("NSEQ", true));
                // This script leaves out IGNORE_DUP_KEY, which SQL Server keeps at OFF by default
                // for a non-unique index. It also uses FILLFACTOR 85 where the other TBEVENT
                // indexes use 90.
                index03.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBEVENT_1] ON [DB_SCHEMA].[TBEVENT](
	                                           [PROCESSDATAID] ASC)
                                               INCLUDE(EVENTID, TPEVENTO, NSEQ)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, 
                                             ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 85) ON[eFormsData]";
            }
            else
            {
                index03.ScriptCreate = "CREATE INDEX FK_TBEVENT_1 ON TBEVENT(PROCESSDATAID)";
            }
            table.Indexs.Add(index03);

            DataTableIndexVO index04 = new DataTableIndexVO("IX_TBEVENT_3");
            index04.Columns.Add(new DataTableColumnVO("EVENTDATE"));
            if (IsSQLServer)
            {
                index04.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBEVENT_3] ON [DB_SCHEMA].[TBEVENT](
	                                           [EVENTDATE] ASC)
                                        WITH(PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 90) ON[eFormsData]";
            }
            else
            {
                index04.ScriptCreate = "CREATE INDEX IX_TBEVENT_3 ON TBEVENT(EVENTDATE)";
            }
            table.Indexs.Add(index04);

            // EVENTID is the only descending key in this file. Columns records the four names with
            // no direction, so the DESC exists only in the two scripts, and both of them keep it.
            DataTableIndexVO index05 = new DataTableIndexVO("IX_TBEVENT_4");
            index05.Columns.Add(new DataTableColumnVO("LOGDOCID"));
            index05.Columns.Add(new DataTableColumnVO("EVENTID"));
            index05.Columns.Add(new DataTableColumnVO("CSTAT"));
            index05.Columns.Add(new DataTableColumnVO("TPEVENTO"));
            if (IsSQLServer)
            {
                index05.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBEVENT_4] ON [DB_SCHEMA].[TBEVENT](
	                                           [LOGDOCID],
                                               [EVENTID] DESC,
                                               [CSTAT],
                                               [TPEVENTO])
                                        WITH(PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 90) ON[eFormsData]";
            }
            else
            {
                index05.ScriptCreate = "CREATE INDEX IX_TBEVENT_4 ON TBEVENT (LOGDOCID,EVENTID DESC,CSTAT,TPEVENTO)";
            }
            table.Indexs.Add(index05);

            // The table reaches Tables only after all five indexes are attached. Nothing here
            // checks whether TBEVENT was already registered, so a second call passes another
            // TBEVENT to Tables.Add.
            Tables.Add(table);
        }

        public void AddTBFileConnection(string connectionXml)
        {
            DataTableVO table = new DataTableVO("TBFILECONNECTION", connectionXml);

            // The ID index is created only for SQL Server, so on other databases TBFILECONNECTION
            // is registered with no index added here. The script targets the PRIMARY filegroup and
            // sets no FILLFACTOR, unlike the eFormsData scripts used for TBEVENT.
            if (IsSQLServer)
            {
                DataTableIndexVO index02 = new DataTableIndexVO("PK_TBFILECONNECTION_ID");
                index02.Columns.Add(new DataTableColumnVO("ID"));
                index02.ScriptCreate = @"CREATE NONCLUSTERED INDEX[PK_TBFILECONNECTION_ID] ON [DB_SCHEMA].[TBFILECONNECTION](
                                               [ID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";

                table.Indexs.Add(index02);
            }

            Tables.Add(table);
        }

        public void AddTBForm(string connectionXml)
        {
            // TBFORM is registered by name and connectionXml only; this method attaches no index.
            DataTableVO table = new DataTableVO("TBFORM", connectionXml);

            Tables.Add(table);
        }

        public void AddTBFormatFields(string connectionXml)
        {
            // As with TBFORM, only the table name and connectionXml are passed on, and no index is
            // attached.
            DataTableVO table = new DataTableVO("TBFORMATFIELDS", connectionXml);

            Tables.Add(table);
        }

        public void AddTBFormConnection(string connectionXml)
        {
            DataTableVO table = new DataTableVO("TBFORMCONNECTION", connectionXml);

            // Same SQL-Server-only single-column ID index as TBFILECONNECTION, here named
            // FK_TBFORMCONNECTION_1 and placed on PRIMARY; other databases get no index for this
            // table from this method.
            if (IsSQLServer)
            {
                DataTableIndexVO index02 = new DataTableIndexVO("FK_TBFORMCONNECTION_1");
                index02.Columns.Add(new DataTableColumnVO("ID"));
                index02.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBFORMCONNECTION_1] ON [DB_SCHEMA].[TBFORMCONNECTION](
                                               [ID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";

                table.Indexs.Add(index02);
            }

            Tables.Add(table);
        }

        /// <summary>
        /// TBFORMULARY gets four single-column indexes, one each on MAPPERID, NDDJOBID, PRINTERID
        /// and COLDCONNECTIONID. All four are created on both platforms, and on SQL Server all go
        /// to PRIMARY with no fill factor.
        /// </summary>
        public void AddTBFormulary(string connectionXml)
        {
            DataTableVO table = new DataTableVO("TBFORMULARY", connectionXml);

            DataTableIndexVO index01 = new DataTableIndexVO("FK_TBFORMULARY_1");
            index01.Columns.Add(new DataTableColumnVO("MAPPERID"));
            if (IsSQLServer)
            {
                index01.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBFORMULARY_1] ON [DB_SCHEMA].[TBFORMULARY](
                                               [MAPPERID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                index01.ScriptCreate = "CREATE INDEX FK_TBFORMULARY_1 ON TBFORMULARY(MAPPERID)";
            }
            table.Indexs.Add(index01);

            DataTableIndexVO index02 = new DataTableIndexVO("FK_TBFORMULARY_2");
            index02.Columns.Add(new DataTableColumnVO("NDDJOBID"));
            if (IsSQLServer)
            {
                index02.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBFORMULARY_2] ON [DB_SCHEMA].[TBFORMULARY](
                                               [NDDJOBID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                index02.ScriptCreate = "CREATE INDEX FK_TBFORMULARY_2 ON TBFORMULARY(NDDJOBID)";
            }
            table.Indexs.Add(index02);

            DataTableIndexVO index03 = new DataTableIndexVO("FK_TBFORMULARY_3");
            index03.Columns.Add(new DataTableColumnVO("PRINTERID"));
            if (IsSQLServer)
            {
                index03.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBFORMULARY_3] ON [DB_SCHEMA].[TBFORMULARY](
                                               [PRINTERID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                index03.ScriptCreate = "CREATE INDEX FK_TBFORMULARY_3 ON TBFORMULARY(PRINTERID)";
            }
            table.Indexs.Add(index03);

            DataTableIndexVO index04 = new DataTableIndexVO("FK_TBFORMULARY_4");
            index04.Columns.Add(new DataTableColumnVO("COLDCONNECTIONID"));
            if (IsSQLServer)
            {
                index04.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBFORMULARY_4] ON [DB_SCHEMA].[TBFORMULARY](
                                               [COLDCONNECTIONID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                index04.ScriptCreate = "CREATE INDEX FK_TBFORMULARY_4 ON TBFORMULARY(COLDCONNECTIONID)";
            }
            table.Indexs.Add(index04);

            Tables.Add(table);
        }

        /// <summary>
        /// TBFORMULARYSETTINGS is registered with no index attached here.
        /// </summary>
        public void AddTBFormularySettings(string connectionXml)
        {
            DataTableVO table = new DataTableVO("TBFORMULARYSETTINGS", connectionXml);

            Tables.Add(table);
        }

        public void AddTBFpsConnection(string connectionXml)
        {
            DataTableVO table = new DataTableVO("TBFPSCONNECTION", connectionXml);

            // The PRINTERID index is built on both platforms, so TBFPSCONNECTION always carries at
            // least this one entry.
            DataTableIndexVO index01 = new DataTableIndexVO("FK_TBFPSCONNECTION_1");
            index01.Columns.Add(new DataTableColumnVO("PRINTERID"));
            if (IsSQLServer)
            {
                index01.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBFPSCONNECTION_1] ON [DB_SCHEMA].[TBFPSCONNECTION] (
                                               [PRINTERID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                index01.ScriptCreate = "CREATE INDEX FK_TBFPSCONNECTION_1 ON TBFPSCONNECTION(PRINTERID)";
            }
            table.Indexs.Add(index01);

            // The ID index is added only on SQL Server, so Indexs gets two entries there and one
            // elsewhere.
            if (IsSQLServer)
            {
                DataTableIndexVO index02 = new DataTableIndexVO("FK_TBFPSCONNECTION_2");
                index02.Columns.Add(new DataTableColumnVO("ID"));
                index02.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBFPSCONNECTION_2] ON [DB_SCHEMA].[TBFPSCONNECTION](
                                               [ID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";

                table.Indexs.Add(index02);
            }

            Tables.Add(table);
        }

        public void AddTBInputConnection(string connectionXml)
        {
            DataTableVO table = new DataTableVO("TBINPUTCONNECTION", connectionXml);

            // Same SQL-Server-only ID index pattern as TBFILECONNECTION and TBFORMCONNECTION,
            // named FK_TBINPUTCONNECTION_1 and placed on PRIMARY.
            if (IsSQLServer)
            {
                DataTableIndexVO index02 = new DataTableIndexVO("FK_TBINPUTCONNECTION_1");
                index02.Columns.Add(new DataTableColumnVO("ID"));
                index02.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBINPUTCONNECTION_1] ON [DB_SCHEMA].[TBINPUTCONNECTION](
                                           [ID] ASC)
                                    WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF,
                                         ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";

                table.Indexs.Add(index02);
            }

            Tables.Add(table);
        }

        public void AddTBInstance(string connectionXml)
        {
            // TBINSTANCE is registered with no index attached here.
            DataTableVO table = new DataTableVO("TBINSTANCE", connectionXml);

            Tables.Add(table);
        }

        public void AddTBIntegration(string connectionXml)
        {
            DataTableVO table = new DataTableVO("TBINTEGRATION", connectionXml);

            // The ID index, IDX_TBINTEGRATION, is built only for SQL Server, on PRIMARY; other
            // databases get the table with no index from this method.
            if (IsSQLServer)
            {
                DataTableIndexVO index02 = new DataTableIndexVO("IDX_TBINTEGRATION");
                index02.Columns.Add(new DataTableColumnVO("ID"));
                index02.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IDX_TBINTEGRATION] ON [DB_SCHEMA].[TBINTEGRATION](
                                               [ID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";

                table.Indexs.Add(index02);
            }

            Tables.Add(table);
        }

        public void AddTBInvalidEntryDocument(string connectionXml)
        {
            DataTableVO table = new DataTableVO("TBINVALIDENTRYDOCUMENT", connectionXml);

            // Both platforms key this index on JOBID and then INVALIDENTRYDOCID, in that order.
            DataTableIndexVO index01 = new DataTableIndexVO("IX_TBINVALIDENTRYDOCUMENT_1");
            index01.Columns.Add(new DataTableColumnVO("JOBID"));
            index01.Columns.Add(new DataTableColumnVO("INVALIDENTRYDOCID"));
            // ENTRYDATE, MSGCODE and FILENAME are flagged true and match the INCLUDE list of the
            // SQL Server script. Columns therefore has five entries on SQL Server and two
            // elsewhere. This script uses FILLFACTOR 95, on eFormsData.
            if (IsSQLServer)
            {
                index01.Columns.Add(new DataTableColumnVO("ENTRYDATE", true));
                index01.Columns.Add(new DataTableColumnVO("MSGCODE", true));
                index01.Columns.Add(new DataTableColumnVO("FILENAME", true));
                index01.ScriptCreate = @"CREATE NONCLUSTERED INDEX [IX_TBINVALIDENTRYDOCUMENT_1] ON [DB_SCHEMA].[TBINVALIDENTRYDOCUMENT]
                    (
	                    [JOBID] ASC,
	                    [INVALIDENTRYDOCID] ASC
                    )
                    INCLUDE ([ENTRYDATE],[MSGCODE],[FILENAME]) 
                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 95) ON [eFormsData]";
            }
            else
            {
                index01.ScriptCreate = "CREATE INDEX IX_TBINVALIDENTRYDOCUMENT_1 ON TBINVALIDENTRYDOCUMENT (JOBID, INVALIDENTRYDOCID)";
            }
            table.Indexs.Add(index01);

            Tables.Add(table);
        }

        public void AddTBLicense(string connectionXml)
        {
            // The license tables from here to TBLICENSECNPJCONTROL are registered by name and
            // connectionXml only, with no index attached.
            DataTableVO table = new DataTableVO("TBLICENSE", connectionXml);

            Tables.Add(table);
        }

        public void AddTBLicenseActivation(string connectionXml)
        {
            DataTableVO table = new DataTableVO("TBLICENSEACTIVATION", connectionXml);

            Tables.Add(table);
        }

        public void AddTBLicenseCnpjControl(string connectionXml)
        {
            DataTableVO table = new DataTableVO("TBLICENSECNPJCONTROL", connectionXml);

            Tables.Add(table);
        }

        public void AddTBLicenseTransmission(string connectionXml)
        {
            DataTableVO table = new DataTableVO("TBLICENSETRANSMISSION", connectionXml);

            // This index has the table name first and the suffix last, unlike the IX_/FK_ prefix
            // form used in the rest of the file. The name string is used unchanged in both
            // scripts.
            DataTableIndexVO index01 = new DataTableIndexVO("TBLICENSETRANSMISSION_IDX1");
            index01.Columns.Add(new DataTableColumnVO("STATUS"));
            // The SQL Server script uses FILLFACTOR 85 on eFormsData and, like FK_TBEVENT_1,
            // leaves out IGNORE_DUP_KEY.
            if (IsSQLServer)
            {
                index01.ScriptCreate = @"CREATE NONCLUSTERED INDEX[TBLICENSETRANSMISSION_IDX1] ON [DB_SCHEMA].[TBLICENSETRANSMISSION](
                                              [STATUS] ASC)
                                       WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, 
                                            ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 85) ON[eFormsData]";
            }
            else
            {
                index01.ScriptCreate = "CREATE INDEX TBLICENSETRANSMISSION_IDX1 ON TBLICENSETRANSMISSION(STATUS)";
            }
            table.Indexs.Add(index01);

            Tables.Add(table);
        }

        public void AddTBListData(string connectionXml)
        {
            // The name is passed exactly as written, in mixed case, while every other method in
            // this file passes an upper-case name.
            DataTableVO table = new DataTableVO("TBListData", connectionXml);

            Tables.Add(table);
        }

        public void AddTBLogDocMessage(string connectionXml)
        {
            DataTableVO table = new DataTableVO("TBLOGDOCMESSAGE", connectionXml);

            // TBLOGDOCMESSAGE gets four indexes on both platforms, all on eFormsData under SQL
            // Server. FK_TBLOGDOCMESSAGE_1 sets no fill factor; the other three use 90.
            DataTableIndexVO index01 = new DataTableIndexVO("FK_TBLOGDOCMESSAGE_1");
            index01.Columns.Add(new DataTableColumnVO("LOGDOCID"));
            if (IsSQLServer)
            {
                index01.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBLOGDOCMESSAGE_1] ON [DB_SCHEMA].[TBLOGDOCMESSAGE](
                                               [LOGDOCID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[eFormsData]";
            }
            else
            {
                index01.ScriptCreate = "CREATE INDEX FK_TBLOGDOCMESSAGE_1 ON TBLOGDOCMESSAGE(LOGDOCID)";
            }
            table.Indexs.Add(index01);

            DataTableIndexVO index02 = new DataTableIndexVO("FK_TBLOGDOCMESSAGE_2");
            index02.Columns.Add(new DataTableColumnVO("PROCESSID"));
            if (IsSQLServer)
            {
                index02.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBLOGDOCMESSAGE_2] ON [DB_SCHEMA].[TBLOGDOCMESSAGE](
                                               [PROCESSID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 90) ON[eFormsData]";
            }
            else
            {
                index02.ScriptCreate = "CREATE INDEX FK_TBLOGDOCMESSAGE_2 ON TBLOGDOCMESSAGE(PROCESSID)";
            }
            table.Indexs.Add(index02);

            // The key order here is MSGDATE, MSGCODE, MSGSTATUSID, LOGDOCID, and it is repeated
            // the same way in Columns and in both scripts.
            DataTableIndexVO index06 = new DataTableIndexVO("IX_TBLOGDOCMESSAGE_1");
            index06.Columns.Add(new DataTableColumnVO("MSGDATE"));
            index06.Columns.Add(new DataTableColumnVO("MSGCODE"));
            index06.Columns.Add(new DataTableColumnVO("MSGSTATUSID"));
            index06.Columns.Add(new DataTableColumnVO("LOGDOCID"));
            if (IsSQLServer)
            {
                index06.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBLOGDOCMESSAGE_1] ON [DB_SCHEMA].[TBLOGDOCMESSAGE](
                                               [MSGDATE] ASC,
                                               [MSGCODE] ASC,
	                                           [MSGSTATUSID] ASC,
	                                           [LOGDOCID] ASC)
                                        WITH(PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 90) ON[eFormsData]";
            }
            else
            {
                index06.ScriptCreate = "CREATE INDEX IX_TBLOGDOCMESSAGE_1 ON TBLOGDOCMESSAGE(MSGDATE, MSGCODE, MSGSTATUSID, LOGDOCID)";
            }
            table.Indexs.Add(index06);

            // This index and FK_TBLOGDOCMESSAGE_1 both lead with LOGDOCID but are kept as separate
            // entries.
            DataTableIndexVO index07 = new DataTableIndexVO("IX_TBLOGDOCMESSAGE_2");
            index07.Columns.Add(new DataTableColumnVO("LOGDOCID"));
            index07.Columns.Add(new DataTableColumnVO("MSGCODE"));
            index07.Columns.Add(new DataTableColumnVO("MSGTYPE"));
            // Only SQL Server adds MSGID and MSGDESCRIPTION, each flagged true, matching the
            // INCLUDE list of its script. The other branch keys on LOGDOCID, MSGCODE and MSGTYPE
            // only, so Columns holds five entries on SQL Server and three elsewhere.
            if (IsSQLServer)
            {
                index07.Columns.Add(new DataTableColumnVO("MSGID", true));
                index07.Columns.Add(new DataTableColumnVO("MSGDESCRIPTION", true));
                index07.ScriptCreate = @"CREATE NONCLUSTERED INDEX [IX_TBLOGDOCMESSAGE_2] ON [DB_SCHEMA].[TBLOGDOCMESSAGE](
                                        [LOGDOCID] ASC,
                                        [MSGCODE] ASC,
                                        [MSGTYPE] ASC)
                                        INCLUDE ([MSGID],[MSGDESCRIPTION]) 
                                        WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 90) ON [eFormsData]";
            }
            else
            {
                index07.ScriptCreate = "CREATE INDEX IX_TBLOGDOCMESSAGE_2 ON TBLOGDOCMESSAGE(LOGDOCID, MSGCODE, MSGTYPE)";
            }
            table.Indexs.Add(index07);

            // As in the other methods, the table is handed to Tables only after all four of its
            // indexes are attached.
            Tables.Add(table);
        }
    }
}
