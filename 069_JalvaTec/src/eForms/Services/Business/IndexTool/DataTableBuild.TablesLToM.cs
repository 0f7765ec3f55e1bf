/*
 * Builds, for a set of log, lot, mapper, MDFE and permission tables, a DataTableVO holding the
 * table name, the caller's connectionXml and the indexes expected on it, then appends it to the
 * shared Tables list. Each index is a DataTableIndexVO with its ordered column list and a
 * ScriptCreate text. The class-wide IsSQLServer flag chooses between two scripts: a SQL Server
 * script with WITH options, fill factor and filegroup, or a plain CREATE INDEX for other engines.
 * In every method the table object is built first, its indexes are attached one by one, and only
 * then is it added to Tables. Nothing here runs SQL; the scripts are only assigned to
 * ScriptCreate.
 */
namespace JalvaTec.eForms.Services.Business.IndexTool
{
    public partial class DataTableBuild
    {
        /// <summary>
        /// Describes nine nonclustered indexes on TBLOGDOCUMENTSTATUS: FK_TBLOGDOCUMENTSTATUS_1 and
        /// IX_TBLOGDOCUMENTSTATUS_1 to _8. The single lIndex variable is reassigned for each one,
        /// so each index must be added to lTable.Indexs before the next new DataTableIndexVO
        /// replaces it.
        /// </summary>
        public void AddTBLogDocumentStatus(string connectionXml)
        {
            // TABELA "TBLOGDOCUMENTSTATUS"
            var lTable = new DataTableVO("TBLOGDOCUMENTSTATUS", connectionXml);

            // The column list and both scripts describe the same key. A change to one must be
            // mirrored in the other, in both dialect branches.
            var lIndex = new DataTableIndexVO("FK_TBLOGDOCUMENTSTATUS_1");
            lIndex.Columns.Add(new DataTableColumnVO("LOGDOCID"));

            // The verbatim string keeps its line breaks and indentation as part of the SQL text.
            // The SQL Server branch qualifies the table with the [DB_SCHEMA] prefix and names a
            // filegroup in its ON clause, while the other branch uses the bare table name.
            if (IsSQLServer) lIndex.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBLOGDOCUMENTSTATUS_1] ON [DB_SCHEMA].[TBLOGDOCUMENTSTATUS](
                                               [LOGDOCID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[eFormsData]";
            else lIndex.ScriptCreate = @" CREATE INDEX FK_TBLOGDOCUMENTSTATUS_1 ON TBLOGDOCUMENTSTATUS(LOGDOCID)";
            // Adding the index here, before the variable is reassigned, is what keeps it. The
            // following line builds a new object rather than changing this one.
            lTable.Indexs.Add(lIndex);

            lIndex = new DataTableIndexVO("IX_TBLOGDOCUMENTSTATUS_1");
            lIndex.Columns.Add(new DataTableColumnVO("DATESTATUS"));
            // LOGDOCID joins the column list, flagged true, only on SQL Server, matching the
            // INCLUDE clause of that script. So the list holds two entries on SQL Server and one
            // elsewhere, and the other-engine script indexes DATESTATUS alone.
            if (IsSQLServer)
            {
                lIndex.Columns.Add(new DataTableColumnVO("LOGDOCID", true));
                // FILLFACTOR = 90 leaves about a tenth of each leaf page empty when the index is
                // built, for example roughly 800 bytes of an 8 KB page. This leaves room for later
                // inserts.
                lIndex.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBLOGDOCUMENTSTATUS_1] ON [DB_SCHEMA].[TBLOGDOCUMENTSTATUS](
                                               [DATESTATUS] ASC)
                                               INCLUDE([LOGDOCID])
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 90) ON[eFormsData]";
            }
            else lIndex.ScriptCreate = @"CREATE INDEX IX_TBLOGDOCUMENTSTATUS_1 ON TBLOGDOCUMENTSTATUS(DATESTATUS)";
            lTable.Indexs.Add(lIndex);

            lIndex = new DataTableIndexVO("IX_TBLOGDOCUMENTSTATUS_2");
            // Key order is LOGDOCID, KIND, CSTAT in the column list and in both scripts. Keep all
            // three aligned when editing.
            lIndex.Columns.Add(new DataTableColumnVO("LOGDOCID"));
            lIndex.Columns.Add(new DataTableColumnVO("KIND"));
            lIndex.Columns.Add(new DataTableColumnVO("CSTAT"));

            if (IsSQLServer) lIndex.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBLOGDOCUMENTSTATUS_2] ON [DB_SCHEMA].[TBLOGDOCUMENTSTATUS](
                                               [LOGDOCID] ASC,
                                               [KIND] ASC,
                                               [CSTAT] ASC)
                                        WITH(PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 90) ON[eFormsData]";
            else lIndex.ScriptCreate = @"CREATE INDEX IX_TBLOGDOCUMENTSTATUS_2 ON TBLOGDOCUMENTSTATUS(LOGDOCID, KIND, CSTAT)";
            lTable.Indexs.Add(lIndex);

            lIndex = new DataTableIndexVO("IX_TBLOGDOCUMENTSTATUS_3");
            lIndex.Columns.Add(new DataTableColumnVO("PROCESSID"));

            // From this index through IX_TBLOGDOCUMENTSTATUS_8, the SQL Server scripts use the
            // PRIMARY filegroup and FILLFACTOR = 95 and omit IGNORE_DUP_KEY. The first three
            // indexes above differ on each of these points.
            if (IsSQLServer) lIndex.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBLOGDOCUMENTSTATUS_3] ON [DB_SCHEMA].[TBLOGDOCUMENTSTATUS](
	                                           [PROCESSID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, 
                                             ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 95) ON[PRIMARY]";
            else lIndex.ScriptCreate = @"CREATE INDEX IX_TBLOGDOCUMENTSTATUS_3 ON TBLOGDOCUMENTSTATUS(PROCESSID)";
            lTable.Indexs.Add(lIndex);

            lIndex = new DataTableIndexVO("IX_TBLOGDOCUMENTSTATUS_4");
            lIndex.Columns.Add(new DataTableColumnVO("KIND"));
            lIndex.Columns.Add(new DataTableColumnVO("PROCESSID"));
            lIndex.Columns.Add(new DataTableColumnVO("DATESTATUS"));

            // DATESTATUS is written without ASC or DESC here, so SQL Server applies its default
            // ascending order to that key column.
            if (IsSQLServer) lIndex.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBLOGDOCUMENTSTATUS_4] ON [DB_SCHEMA].[TBLOGDOCUMENTSTATUS](
                                               [KIND] ASC,
                                               [PROCESSID] ASC,
                                               [DATESTATUS])
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, 
                                             ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 95) ON[PRIMARY]";
            else lIndex.ScriptCreate = @"CREATE INDEX IX_TBLOGDOCUMENTSTATUS_4 ON TBLOGDOCUMENTSTATUS(KIND, PROCESSID, DATESTATUS)";
            lTable.Indexs.Add(lIndex);

            // The key here, KIND then PROCESSID, is the same as the first two keys of
            // IX_TBLOGDOCUMENTSTATUS_4 above. The column list and both scripts list them in that
            // order.
            lIndex = new DataTableIndexVO("IX_TBLOGDOCUMENTSTATUS_5");
            lIndex.Columns.Add(new DataTableColumnVO("KIND"));
            lIndex.Columns.Add(new DataTableColumnVO("PROCESSID"));

            if (IsSQLServer) lIndex.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBLOGDOCUMENTSTATUS_5] ON [DB_SCHEMA].[TBLOGDOCUMENTSTATUS](
                                               [KIND] ASC,
                                               [PROCESSID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, 
                                             ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 95) ON[PRIMARY]";
            else lIndex.ScriptCreate = @"CREATE INDEX IX_TBLOGDOCUMENTSTATUS_5 ON TBLOGDOCUMENTSTATUS(KIND, PROCESSID)";
            lTable.Indexs.Add(lIndex);

            // Single-column index on KIND. Its SQL Server options match the other indexes that use
            // the PRIMARY filegroup in this method.
            lIndex = new DataTableIndexVO("IX_TBLOGDOCUMENTSTATUS_6");
            lIndex.Columns.Add(new DataTableColumnVO("KIND"));

            if (IsSQLServer) lIndex.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBLOGDOCUMENTSTATUS_6] ON [DB_SCHEMA].[TBLOGDOCUMENTSTATUS](
                                               [KIND] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, 
                                             ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 95) ON[PRIMARY]";
            else lIndex.ScriptCreate = @"CREATE INDEX IX_TBLOGDOCUMENTSTATUS_6 ON TBLOGDOCUMENTSTATUS(KIND)";
            lTable.Indexs.Add(lIndex);

            // The column list records only names in key order. The descending order on DATESTATUS
            // is stated only in the two scripts, which both give it.
            lIndex = new DataTableIndexVO("IX_TBLOGDOCUMENTSTATUS_7");
            lIndex.Columns.Add(new DataTableColumnVO("LOGDOCID"));
            lIndex.Columns.Add(new DataTableColumnVO("DATESTATUS"));
            lIndex.Columns.Add(new DataTableColumnVO("CSTAT"));
            lIndex.Columns.Add(new DataTableColumnVO("KIND"));

            // Both branches sort DATESTATUS descending. Within one LOGDOCID, the highest
            // DATESTATUS values therefore come first in the index, ahead of CSTAT and KIND.
            if (IsSQLServer) lIndex.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBLOGDOCUMENTSTATUS_7] ON [DB_SCHEMA].[TBLOGDOCUMENTSTATUS](
                                               [LOGDOCID],
                                               [DATESTATUS] DESC,
                                               [CSTAT],
                                               [KIND])
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, 
                                             ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 95) ON[PRIMARY]";
            else lIndex.ScriptCreate = @"CREATE INDEX IX_TBLOGDOCUMENTSTATUS_7 ON TBLOGDOCUMENTSTATUS (LOGDOCID,DATESTATUS DESC,CSTAT,KIND)";
            lTable.Indexs.Add(lIndex);

            // Two-column key, LOGDOCID then KIND. It is written without explicit sort direction in
            // both scripts, so both columns are ascending.
            lIndex = new DataTableIndexVO("IX_TBLOGDOCUMENTSTATUS_8");
            lIndex.Columns.Add(new DataTableColumnVO("LOGDOCID"));
            lIndex.Columns.Add(new DataTableColumnVO("KIND"));

            if (IsSQLServer) lIndex.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBLOGDOCUMENTSTATUS_8] ON [DB_SCHEMA].[TBLOGDOCUMENTSTATUS](
                                               [LOGDOCID],
                                               [KIND])
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, 
                                             ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 95) ON[PRIMARY]";
            else lIndex.ScriptCreate = @"CREATE INDEX IX_TBLOGDOCUMENTSTATUS_8 ON TBLOGDOCUMENTSTATUS (LOGDOCID,KIND)";
            lTable.Indexs.Add(lIndex);

            // The table is appended only after all nine indexes are attached. Tables is not
            // searched first, so calling this method twice appends two TBLOGDOCUMENTSTATUS
            // entries.
            Tables.Add(lTable);
        }

        /// <summary>
        /// Describes two single-column indexes on TBLOGFILTERDOCUMENT, one on PROCESSID and one on
        /// FILTERDATE. On SQL Server both share the same WITH options and filegroup and set no fill
        /// factor.
        /// </summary>
        public void AddTBLogFilterDocument(string connectionXml)
        {
            // TABELA "TBLOGFILTERDOCUMENT"
            var lTable = new DataTableVO("TBLOGFILTERDOCUMENT", connectionXml);

            var lIndex = new DataTableIndexVO("FK_TBLOGFILTERDOCUMENT_1");
            lIndex.Columns.Add(new DataTableColumnVO("PROCESSID"));

            if (IsSQLServer) lIndex.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBLOGFILTERDOCUMENT_1] ON [DB_SCHEMA].[TBLOGFILTERDOCUMENT](
                                               [PROCESSID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[eFormsData]";
            else lIndex.ScriptCreate = @"CREATE INDEX FK_TBLOGFILTERDOCUMENT_1 ON TBLOGFILTERDOCUMENT(PROCESSID)";
            lTable.Indexs.Add(lIndex);

            lIndex = new DataTableIndexVO("IX_TBLOGFILTERDOCUMENT_1");
            lIndex.Columns.Add(new DataTableColumnVO("FILTERDATE"));

            // The FILTERDATE index is ascending in the SQL Server script and has no direction in
            // the other script, so both sort the same way.
            if (IsSQLServer) lIndex.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBLOGFILTERDOCUMENT_1] ON [DB_SCHEMA].[TBLOGFILTERDOCUMENT](
                                               [FILTERDATE] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[eFormsData]";
            else lIndex.ScriptCreate = @"CREATE INDEX IX_TBLOGFILTERDOCUMENT_1 ON TBLOGFILTERDOCUMENT(FILTERDATE)";
            lTable.Indexs.Add(lIndex);

            Tables.Add(lTable);
        }

        /// <summary>
        /// Describes four indexes on TBLOT. Two are single-column, on CONNECTIONID and on JOBID.
        /// Two are composite keys that both begin with JOBID, LOTSTATUS.
        /// </summary>
        public void AddTBLot(string connectionXml)
        {
            // TABELA "TBLOT"
            var lTable = new DataTableVO("TBLOT", connectionXml);

            var lIndex = new DataTableIndexVO("FK_TBLOT_1");
            lIndex.Columns.Add(new DataTableColumnVO("CONNECTIONID"));

            if (IsSQLServer) lIndex.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBLOT_1] ON [DB_SCHEMA].[TBLOT](
                                               [CONNECTIONID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[eFormsData]";
            else lIndex.ScriptCreate = @"CREATE INDEX FK_TBLOT_1 ON TBLOT(CONNECTIONID)";
            lTable.Indexs.Add(lIndex);

            lIndex = new DataTableIndexVO("FK_TBLOT_2");
            // JOBID appears here alone and again as the first key of IX_TBLOT_1 and IX_TBLOT_2
            // below. Each is a separate entry in lTable.Indexs.
            lIndex.Columns.Add(new DataTableColumnVO("JOBID"));

            if (IsSQLServer) lIndex.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBLOT_2] ON [DB_SCHEMA].[TBLOT](
                                               [JOBID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[eFormsData]";
            else lIndex.ScriptCreate = @"CREATE INDEX FK_TBLOT_2 ON TBLOT(JOBID)";
            lTable.Indexs.Add(lIndex);

            lIndex = new DataTableIndexVO("IX_TBLOT_1");
            lIndex.Columns.Add(new DataTableColumnVO("JOBID"));
            lIndex.Columns.Add(new DataTableColumnVO("LOTSTATUS"));

            // FILLFACTOR = 85 leaves about 15 percent of each leaf page free at build time. That
            // is more room than the 90 and 95 used on the log table.
            if (IsSQLServer) lIndex.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBLOT_1] ON [DB_SCHEMA].[TBLOT](
                                               [JOBID] ASC,
                                               [LOTSTATUS] ASC)
                                        WITH(PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 85) ON[eFormsData]";

            else lIndex.ScriptCreate = @"CREATE INDEX IX_TBLOT_1 ON TBLOT(JOBID, LOTSTATUS)";
            lTable.Indexs.Add(lIndex);

            lIndex = new DataTableIndexVO("IX_TBLOT_2");
            lIndex.Columns.Add(new DataTableColumnVO("JOBID"));
            lIndex.Columns.Add(new DataTableColumnVO("LOTSTATUS"));
            lIndex.Columns.Add(new DataTableColumnVO("LOTID"));

            // On SQL Server four more columns are added with the true flag, matching the INCLUDE
            // list of the script. The column list therefore has seven entries on SQL Server
            // against three elsewhere. The INCLUDE names are written without brackets, which SQL
            // Server accepts for these plain identifiers.
            if (IsSQLServer)
            {
                lIndex.Columns.Add(new DataTableColumnVO("RECEPTION", true));
                lIndex.Columns.Add(new DataTableColumnVO("CONNECTIONID", true));
                lIndex.Columns.Add(new DataTableColumnVO("PROCESSIDLIST", true));
                lIndex.Columns.Add(new DataTableColumnVO("LOTDATE", true));

                // The key columns JOBID, LOTSTATUS and LOTID must stay in this order to match the
                // three entries added before the IsSQLServer check.
                lIndex.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBLOT_2] ON [DB_SCHEMA].[TBLOT](
	                                           [JOBID] ASC,
	                                           [LOTSTATUS] ASC,
	                                           [LOTID] ASC)
                                               INCLUDE(RECEPTION, CONNECTIONID, PROCESSIDLIST, LOTDATE)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, 
                                             ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 85) ON[eFormsData]";
            }
            else lIndex.ScriptCreate = @"CREATE INDEX IX_TBLOT_2 ON TBLOT (JOBID,LOTSTATUS,LOTID)";
            // On other engines only the three key columns reach lTable.Indexs, because the
            // included columns are added inside the SQL Server block.
            lTable.Indexs.Add(lIndex);

            Tables.Add(lTable);
        }

        /// <summary>
        /// Describes TBLOTS, a separate table from TBLOT. It gets one composite index, JOBID then
        /// LOTSTATUS, with FILLFACTOR = 90 on SQL Server.
        /// </summary>
        public void AddTBLots(string connectionXml)
        {
            // TABELA "TBLOTS"

            var lTable = new DataTableVO("TBLOTS", connectionXml);
            var lIndex = new DataTableIndexVO("IX_TBLOTS_1");
            lIndex.Columns.Add(new DataTableColumnVO("JOBID"));
            lIndex.Columns.Add(new DataTableColumnVO("LOTSTATUS"));

            if (IsSQLServer) lIndex.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBLOTS_1] ON [DB_SCHEMA].[TBLOTS](
                                           [JOBID] ASC,    
                                           [LOTSTATUS] ASC)
                                    WITH(PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                         DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 90) ON[eFormsData]";
            else lIndex.ScriptCreate = @"CREATE INDEX IX_TBLOTS_1 ON TBLOTS(JOBID, LOTSTATUS)";

            // As in the other methods, the index is attached before the table is added to Tables.
            lTable.Indexs.Add(lIndex);
            Tables.Add(lTable);
        }

        /// <summary>
        /// Describes one single-column index on FORMID. On SQL Server it goes on the PRIMARY
        /// filegroup with no fill factor.
        /// </summary>
        public void AddTBMapper(string connectionXml)
        {
            // TABELA "TBMAPPER"

            var lTable = new DataTableVO("TBMAPPER", connectionXml);
            
            var lIndex = new DataTableIndexVO("FK_TBMAPPER_1");
            lIndex.Columns.Add(new DataTableColumnVO("FORMID"));

            if (IsSQLServer) lIndex.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBMAPPER_1] ON [DB_SCHEMA].[TBMAPPER](
                                               [FORMID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            else lIndex.ScriptCreate = @"CREATE INDEX FK_TBMAPPER_1 ON TBMAPPER(FORMID)";
            lTable.Indexs.Add(lIndex);

            Tables.Add(lTable);
        }

        /// <summary>
        /// Registers TBMDFECONNECTION with its name and connectionXml only. No DataTableIndexVO is
        /// attached, so no ScriptCreate is stored for this table.
        /// </summary>
        public void AddTBMdfeConnection(string connectionXml)
        {
            // TABELA "TBMDFECONNECTION"
            var lTable = new DataTableVO("TBMDFECONNECTION", connectionXml);
            Tables.Add(lTable);
        }


        /// <summary>
        /// Like TBMDFECONNECTION, this table is added to Tables with no index entries.
        /// </summary>
        public void AddTBMdfeFormularySettings(string connectionXml)
        {
            // TABELA "TBMDFEFORMULARYSETTINGS"
            var lTable = new DataTableVO("TBMDFEFORMULARYSETTINGS", connectionXml);
            Tables.Add(lTable);
        }

        /// <summary>
        /// Describes two single-column indexes on TBMONITORPERMISSION, one on USERID and one on
        /// NDDJOBID. On SQL Server both go on the PRIMARY filegroup and set no fill factor.
        /// </summary>
        public void AddTBMonitorPermission(string connectionXml)
        {
            // TABELA "TBMONITORPERMISSION"
            var lTable = new DataTableVO("TBMONITORPERMISSION", connectionXml);

            var lIndex = new DataTableIndexVO("FK_TBMONITORPERMISSION_1");
            lIndex.Columns.Add(new DataTableColumnVO("USERID"));

            if (IsSQLServer) lIndex.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBMONITORPERMISSION_1] ON [DB_SCHEMA].[TBMONITORPERMISSION](
                                               [USERID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            else lIndex.ScriptCreate = @" CREATE INDEX FK_TBMONITORPERMISSION_1 ON TBMONITORPERMISSION(USERID)";
            lTable.Indexs.Add(lIndex);                

            lIndex = new DataTableIndexVO("FK_TBMONITORPERMISSION_2");
            lIndex.Columns.Add(new DataTableColumnVO("NDDJOBID"));
            
            // This index is built only after the USERID index has been added above, since the same
            // lIndex variable is reused.
            if (IsSQLServer) lIndex.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBMONITORPERMISSION_2] ON [DB_SCHEMA].[TBMONITORPERMISSION](
                                               [NDDJOBID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            else lIndex.ScriptCreate = @"CREATE INDEX FK_TBMONITORPERMISSION_2 ON TBMONITORPERMISSION(NDDJOBID)";
            lTable.Indexs.Add(lIndex);

            // The table is appended once both indexes are in lTable.Indexs. As elsewhere, a repeat
            // call adds a second entry rather than replacing the first.
            Tables.Add(lTable);
        }
    }
}
