
/*
 * Builds in-memory descriptions of the indexes for three log tables and appends them to the
 * class's shared Tables collection. Each method creates one DataTableVO for a table and adds
 * DataTableIndexVO objects to it, each listing column names and carrying a CREATE INDEX script.
 * The IsSQLServer flag, read from elsewhere in this partial class, picks between a detailed SQL
 * Server script and a plain CREATE INDEX for other databases, and sometimes changes which columns
 * are listed. Nothing here runs SQL; the table objects are only collected in Tables for later use.
 */
namespace JalvaTec.eForms.Services.Business.IndexTool
{
    public partial class DataTableBuild
    {
        /// <summary>
        /// Describes TBLOGDOCUMENT with eleven index objects, ten named IX_TBLOGDOCUMENT_1 to _10
        /// and one named FK_TBLOGDOCUMENT_2, added in that order, and then appends the table to
        /// Tables. Each call makes and appends a new DataTableVO, and nothing here checks whether
        /// Tables already holds one for this table. So calling it twice gives two entries for
        /// TBLOGDOCUMENT.
        /// </summary>
        public void AddTBLogDocument(string connectionXml)
        {
            // The connectionXml argument goes to the table object unchanged; this method does not
            // read or check it.
            DataTableVO dataTableVO = new DataTableVO("TBLOGDOCUMENT", connectionXml);
            // One local variable is reused for every index in this method. Each index is added to
            // dataTableVO.Indexs before the variable gets a new object, so the added index keeps
            // its own columns and script. If the code changed the existing object instead of
            // creating a new one, it would alter the index that was already added.
            DataTableIndexVO DataTableIndexVO = new DataTableIndexVO("IX_TBLOGDOCUMENT_1");
            // Column order here matches the key order in both scripts below, with EMISSIONDATE
            // first and then JOBID.
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("EMISSIONDATE"));
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("JOBID"));

            // IsSQLServer is read again at every index rather than once. Each index's columns and
            // script are chosen on their own, but all of them follow the same flag.
            if (IsSQLServer)
            {
                // The SQL Server script uses FILLFACTOR = 85, which leaves about 15 percent of
                // each leaf page free. For example, a page that could hold 100 index rows is
                // filled to about 85 when the index is built, leaving room for later inserts
                // before pages split.
                DataTableIndexVO.ScriptCreate = "CREATE NONCLUSTERED INDEX[IX_TBLOGDOCUMENT_1] ON [DB_SCHEMA].[TBLOGDOCUMENT](\r\n                                               [EMISSIONDATE] ASC,\r\n                                               [JOBID] ASC)\r\n                                        WITH(PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, \r\n                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS = ON, \r\n                                             FILLFACTOR = 85) ON[eFormsData]";
            }
            else
            {
                // For other databases the script gives only the index name, the table and the key
                // columns in the same order, with no options or storage clause.
                DataTableIndexVO.ScriptCreate = "CREATE INDEX  IX_TBLOGDOCUMENT_1 ON  TBLOGDOCUMENT(EMISSIONDATE, JOBID)";
            }

            // The first index is added here. The variable is then pointed at a new object for the
            // second index.
            dataTableVO.Indexs.Add(DataTableIndexVO);
            // This index has seven key columns in a fixed order, from CNPJEMITBASE to
            // EMISSIONTYPE, and both scripts use that same order. Changing the order in the list
            // alone would make the column list differ from the script.
            DataTableIndexVO = new DataTableIndexVO("IX_TBLOGDOCUMENT_2");
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("CNPJEMITBASE"));
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("CNPJEMITORDEM"));
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("CNPJEMITDV"));
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("MODEL"));
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("SERIE"));
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("DOCUMENTNUMBER"));
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("EMISSIONTYPE"));

            // On SQL Server the column list also gets every column named in the script's INCLUDE
            // clause, in the same order. On other databases only the seven key columns are listed,
            // matching the shorter script.
            if (IsSQLServer)
            {
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("LOGDOCID"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("JOBID"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("HIDDEN"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("DOCUMENTSTATUS"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("DOCUMENTDATE"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("EMISSIONDATE"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("ALLOWDELETE"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("ACCESSKEY"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("CNPJEMITSTR"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("ERPCONTROL"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("DEST"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("TOTALVALUE"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("TOTALVALUEDFE"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("XPED"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("DESTNAME"));

                // INCLUDE columns are stored in the index leaf rows but are not part of the key. A
                // query that filters on the seven key columns and reads only these extra columns
                // can then be answered from the index alone.
                DataTableIndexVO.ScriptCreate = "CREATE NONCLUSTERED INDEX [IX_TBLOGDOCUMENT_2] ON [DBO].[TBLOGDOCUMENT](\r\n                                                     [CNPJEMITBASE] ASC,\r\n                                                     [CNPJEMITORDEM] ASC,\r\n                                                     [CNPJEMITDV] ASC,\r\n                                                     [MODEL] ASC,\r\n                                                     [SERIE] ASC,\r\n                                                     [DOCUMENTNUMBER] ASC,\r\n                                                     [EMISSIONTYPE] ASC)\r\n                                              INCLUDE(\r\n                                                      [LOGDOCID],\r\n                                                      [JOBID],\r\n                                                      [HIDDEN],\r\n                                                      [DOCUMENTSTATUS],\r\n                                                      [DOCUMENTDATE],\r\n                                                      [EMISSIONDATE],\r\n                                                      [ALLOWDELETE],\r\n                                                      [ACCESSKEY],\r\n                                                      [CNPJEMITSTR],\r\n                                                      [ERPCONTROL],\r\n                                                      [DEST],\r\n                                                      [TOTALVALUE],\r\n                                                      [TOTALVALUEDFE],\r\n                                                      [XPED],\r\n                                                      [DESTNAME])\r\n                                              WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF,\r\n                                                   DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            }
            else
            {
                // The key columns match the SQL Server key list, without the INCLUDE part, which
                // the plain script does not have.
                DataTableIndexVO.ScriptCreate = "CREATE INDEX IX_TBLOGDOCUMENT_2 ON TBLOGDOCUMENT (CNPJEMITBASE, CNPJEMITORDEM, CNPJEMITDV, MODEL, SERIE, DOCUMENTNUMBER, EMISSIONTYPE)";
            }

            dataTableVO.Indexs.Add(DataTableIndexVO);
            // This index starts with JOBID, then the same emitter, model, series and number
            // columns as the second index, but without EMISSIONTYPE in the key.
            DataTableIndexVO = new DataTableIndexVO("IX_TBLOGDOCUMENT_3");
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("JOBID"));
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("CNPJEMITBASE"));
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("CNPJEMITORDEM"));
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("CNPJEMITDV"));
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("MODEL"));
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("SERIE"));
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("DOCUMENTNUMBER"));

            // On SQL Server EMISSIONTYPE is listed as an included column here, not a key column.
            // LOGDOCID, HIDDEN, DOCUMENTSTATUS and LASTINTERACTION are listed the same way, in the
            // script's order.
            if (IsSQLServer)
            {
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("LOGDOCID"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("HIDDEN"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("EMISSIONTYPE"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("DOCUMENTSTATUS"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("LASTINTERACTION"));

                // The WHERE [HIDDEN] = 0 clause makes this a filtered index, so only rows with
                // HIDDEN equal to 0 are stored in it. A row with HIDDEN = 1 is left out, and
                // queries that need such rows cannot be served by this index.
                DataTableIndexVO.ScriptCreate = "CREATE NONCLUSTERED INDEX [IX_TBLOGDOCUMENT_3] ON [DBO].[TBLOGDOCUMENT](\r\n                                                      [JOBID] ASC,\r\n                                                      [CNPJEMITBASE] ASC,\r\n                                                      [CNPJEMITORDEM] ASC,\r\n                                                      [CNPJEMITDV] ASC,\r\n                                                      [MODEL] ASC,\r\n                                                      [SERIE] ASC,\r\n                                                      [DOCUMENTNUMBER] ASC)\r\n                                               INCLUDE(\r\n                                                       [LOGDOCID],\r\n                                                       [HIDDEN],\r\n                                                       [EMISSIONTYPE],\r\n                                                       [DOCUMENTSTATUS],\r\n                                                       [LASTINTERACTION])\r\n                                               WHERE [HIDDEN] = 0\r\n                                               WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF,\r\n                                                    DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            }
            else
            {
                // The plain script has no filter, so on other databases every row is indexed on
                // these seven columns.
                DataTableIndexVO.ScriptCreate = "CREATE INDEX IX_TBLOGDOCUMENT_3 ON TBLOGDOCUMENT (JOBID, CNPJEMITBASE, CNPJEMITORDEM, CNPJEMITDV, MODEL, SERIE, DOCUMENTNUMBER)";
            }


            dataTableVO.Indexs.Add(DataTableIndexVO);
            // The fourth index has JOBID and then DOCUMENTSTATUS as its key. On both paths its
            // column list is the same two names.
            DataTableIndexVO = new DataTableIndexVO("IX_TBLOGDOCUMENT_4");
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("JOBID"));
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("DOCUMENTSTATUS"));

            if (IsSQLServer)
            {
                // The same options and FILLFACTOR = 85 are used as for the first index.
                DataTableIndexVO.ScriptCreate = "CREATE NONCLUSTERED INDEX[IX_TBLOGDOCUMENT_4] ON [DB_SCHEMA].[TBLOGDOCUMENT](\r\n\t                                           [JOBID] ASC,\r\n\t                                           [DOCUMENTSTATUS] ASC)\r\n                                        WITH(PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, \r\n                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON, \r\n                                             FILLFACTOR = 85) ON[eFormsData]";
            }
            else
            {
                DataTableIndexVO.ScriptCreate = "CREATE INDEX IX_TBLOGDOCUMENT_4 ON TBLOGDOCUMENT(JOBID, DOCUMENTSTATUS)";
            }


            dataTableVO.Indexs.Add(DataTableIndexVO);
            // LASTINTERACTION leads this four-column key, followed by HIDDEN, JOBID and
            // ERPCONTROL. The same four columns are listed on both paths.
            DataTableIndexVO = new DataTableIndexVO("IX_TBLOGDOCUMENT_5");
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("LASTINTERACTION"));
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("HIDDEN"));
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("JOBID"));
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("ERPCONTROL"));

            if (IsSQLServer)
            {
                DataTableIndexVO.ScriptCreate = "CREATE NONCLUSTERED INDEX[IX_TBLOGDOCUMENT_5] ON [DB_SCHEMA].[TBLOGDOCUMENT](\r\n                                                [LASTINTERACTION] ASC,\r\n                                                [HIDDEN] ASC,\r\n                                                [JOBID] ASC,    \r\n                                                [ERPCONTROL] ASC)\r\n                                        WITH(PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, \r\n                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON, \r\n                                             FILLFACTOR = 85) ON[eFormsData]";
            }
            else
            {
                DataTableIndexVO.ScriptCreate = "CREATE INDEX IX_TBLOGDOCUMENT_5 ON TBLOGDOCUMENT(LASTINTERACTION, HIDDEN, JOBID, ERPCONTROL)";
            }

            dataTableVO.Indexs.Add(DataTableIndexVO);
            // This index has a single key column, DOCUMENTDATE, on both paths. Only the SQL Server
            // branch adds more column entries.
            DataTableIndexVO = new DataTableIndexVO("IX_TBLOGDOCUMENT_6");
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("DOCUMENTDATE"));

            if (IsSQLServer)
            {
                // These three entries pass true as a second argument. They are the same three
                // columns the script below names in its INCLUDE clause, not key columns.
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("LOGDOCID", true));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("ALLOWDELETE", true));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("HIDDEN", true));

                // The key is DOCUMENTDATE alone, and LOGDOCID, ALLOWDELETE and HIDDEN are stored
                // alongside it through INCLUDE.
                DataTableIndexVO.ScriptCreate = "CREATE NONCLUSTERED INDEX[IX_TBLOGDOCUMENT_6] ON [DB_SCHEMA].[TBLOGDOCUMENT](\r\n\t                                           [DOCUMENTDATE] ASC) \r\n                                                INCLUDE([LOGDOCID], [ALLOWDELETE], [HIDDEN])\r\n                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, \r\n                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON, \r\n                                             FILLFACTOR = 85) ON[eFormsData]";
            }
            else
            {
                // On other databases the index covers DOCUMENTDATE only, and the included columns
                // have no equivalent.
                DataTableIndexVO.ScriptCreate = "CREATE INDEX IX_TBLOGDOCUMENT_6 ON TBLOGDOCUMENT(DOCUMENTDATE)";
            }

            dataTableVO.Indexs.Add(DataTableIndexVO);
            // This is a single-column index on DEST. Its column list is the same on both paths,
            // and only the script text differs.
            DataTableIndexVO = new DataTableIndexVO("IX_TBLOGDOCUMENT_7");
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("DEST"));

            if (IsSQLServer)
            {
                DataTableIndexVO.ScriptCreate = "CREATE NONCLUSTERED INDEX[IX_TBLOGDOCUMENT_7] ON [DB_SCHEMA].[TBLOGDOCUMENT](\r\n\t                                           [DEST] ASC) \r\n                                        WITH(PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, \r\n                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON, \r\n                                             FILLFACTOR = 85) ON[eFormsData]";
            }
            else
            {
                DataTableIndexVO.ScriptCreate = "CREATE INDEX IX_TBLOGDOCUMENT_7 ON TBLOGDOCUMENT(DEST)";
            }

            dataTableVO.Indexs.Add(DataTableIndexVO);
            // The key is SERIE then DOCUMENTNUMBER. On SQL Server five more columns are listed to
            // mirror the script's INCLUDE clause.
            DataTableIndexVO = new DataTableIndexVO("IX_TBLOGDOCUMENT_8");
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("SERIE"));
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("DOCUMENTNUMBER"));

            if (IsSQLServer)
            {
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("LOGDOCID"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("JOBID"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("CNPJEMITBASE"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("CNPJEMITORDEM"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("CNPJEMITDV"));

                // The key is SERIE and DOCUMENTNUMBER, with the emitter parts, JOBID and LOGDOCID
                // included, so a lookup by series and number can return them without reading the
                // table.
                DataTableIndexVO.ScriptCreate = "CREATE NONCLUSTERED INDEX [IX_TBLOGDOCUMENT_8] ON [DBO].[TBLOGDOCUMENT](\r\n                                                     [SERIE] ASC,\r\n                                                     [DOCUMENTNUMBER] ASC)\r\n                                              INCLUDE(\r\n                                                      [LOGDOCID],\r\n                                                      [JOBID],\r\n                                                      [CNPJEMITBASE],\r\n                                                      [CNPJEMITORDEM],\r\n                                                      [CNPJEMITDV])\r\n                                              WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF,\r\n                                                   DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY];";
            }
            else
            {
                DataTableIndexVO.ScriptCreate = "CREATE INDEX IX_TBLOGDOCUMENT_8 ON TBLOGDOCUMENT (SERIE, DOCUMENTNUMBER)";
            }

            dataTableVO.Indexs.Add(DataTableIndexVO);
            // LOGDOCID is the only key column of this index.
            DataTableIndexVO = new DataTableIndexVO("IX_TBLOGDOCUMENT_9");
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("LOGDOCID"));

            if (IsSQLServer)
            {
                // On SQL Server thirteen more columns are listed here, in the same order as the
                // INCLUDE clause of the script below.
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("DOCUMENTNUMBER"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("DOCUMENTDATE"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("EMISSIONDATE"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("ACCESSKEY"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("JOBID"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("HIDDEN"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("DOCUMENTSTATUS"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("CNPJEMITSTR"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("XPED"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("DESTNAME"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("SERIE"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("LASTINTERACTION"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("LASTREJECTION"));

                // With LOGDOCID as the single key, the wide INCLUDE list lets one lookup by
                // LOGDOCID return all thirteen listed columns from the index.
                DataTableIndexVO.ScriptCreate = "CREATE NONCLUSTERED INDEX [IX_TBLOGDOCUMENT_9] ON [DBO].[TBLOGDOCUMENT](\r\n                                                     [LOGDOCID] ASC)\r\n                                              INCLUDE(\r\n                                                      [DOCUMENTNUMBER],\r\n                                                      [DOCUMENTDATE],\r\n                                                      [EMISSIONDATE],\r\n                                                      [ACCESSKEY],\r\n                                                      [JOBID],\r\n                                                      [HIDDEN],\r\n                                                      [DOCUMENTSTATUS],\r\n                                                      [CNPJEMITSTR],\r\n                                                      [XPED],\r\n                                                      [DESTNAME],\r\n                                                      [SERIE],\r\n                                                      [LASTINTERACTION],\r\n                                                      [LASTREJECTION])\r\n                                              WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF,\r\n                                                   DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY];";
            }

            dataTableVO.Indexs.Add(DataTableIndexVO);
            // This key has six columns: JOBID, EMISSIONTYPE, MODEL, SERIE, DOCUMENTNUMBER and
            // CNPJEMITBASE, in that order on both paths.
            DataTableIndexVO = new DataTableIndexVO("IX_TBLOGDOCUMENT_10");
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("JOBID"));
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("EMISSIONTYPE"));
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("MODEL"));
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("SERIE"));
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("DOCUMENTNUMBER"));
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("CNPJEMITBASE"));

            if (IsSQLServer)
            {
                // On SQL Server the seven included columns are listed after the key columns, in
                // script order. CNPJEMITDV is among the included columns here, while CNPJEMITBASE
                // is in the key.
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("ACCESSKEY"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("DOCUMENTSTATUS"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("HIDDEN"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("ALLOWDELETE"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("DOCUMENTDATE"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("CNPJEMITSTR"));
                DataTableIndexVO.Columns.Add(new DataTableColumnVO("CNPJEMITDV"));

                DataTableIndexVO.ScriptCreate = "CREATE NONCLUSTERED INDEX [IX_TBLOGDOCUMENT_10] ON [DBO].[TBLOGDOCUMENT](\r\n                                                      [JOBID] ASC,\r\n                                                      [EMISSIONTYPE] ASC,\r\n                                                      [MODEL] ASC,\r\n                                                      [SERIE] ASC,\r\n                                                      [DOCUMENTNUMBER] ASC,\r\n                                                      [CNPJEMITBASE] ASC)\r\n                                               INCLUDE(\r\n                                                       [ACCESSKEY],\r\n                                                       [DOCUMENTSTATUS],\r\n                                                       [HIDDEN],\r\n                                                       [ALLOWDELETE],\r\n                                                       [DOCUMENTDATE],\r\n                                                       [CNPJEMITSTR],\r\n                                                       [CNPJEMITDV])\r\n                                               WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF,\r\n                                                    DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            }
            else
            {
                // The key columns and their order match the SQL Server key list exactly.
                DataTableIndexVO.ScriptCreate = "CREATE INDEX IX_TBLOGDOCUMENT_10 ON TBLOGDOCUMENT (JOBID, EMISSIONTYPE, MODEL, SERIE, DOCUMENTNUMBER, CNPJEMITBASE)";
            }

            dataTableVO.Indexs.Add(DataTableIndexVO);
            // Although its name starts with FK, this entry is built the same way as the other
            // indexes. Its scripts create a nonclustered index on JOBID and define no foreign key
            // constraint.
            DataTableIndexVO = new DataTableIndexVO("FK_TBLOGDOCUMENT_2");
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("JOBID"));

            if (IsSQLServer)
            {
                // This script has no FILLFACTOR option, unlike the first index's script.
                DataTableIndexVO.ScriptCreate = "CREATE NONCLUSTERED INDEX[FK_TBLOGDOCUMENT_2] ON [DB_SCHEMA].[TBLOGDOCUMENT](\r\n                                               [JOBID] ASC)\r\n                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, \r\n                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[eFormsData]";
            }
            else
            {
                DataTableIndexVO.ScriptCreate = "CREATE INDEX  FK_TBLOGDOCUMENT_2 ON  TBLOGDOCUMENT(JOBID)";
            }

            // This is the eleventh and last index added to dataTableVO.
            dataTableVO.Indexs.Add(DataTableIndexVO);
            // The table is added to Tables only after all its indexes are attached, so whatever
            // reads Tables later sees the complete list.
            Tables.Add(dataTableVO);
        }


        /// <summary>
        /// Describes TBLOGDOCUMENTACTION with one index on LOGDOCID and appends it to Tables. Like
        /// the other methods, each call adds a new entry without checking for one already there.
        /// </summary>
        public void AddTBLogDocumentAction(string connectionXml)
        {
            DataTableVO dataTableVO = new DataTableVO("TBLOGDOCUMENTACTION", connectionXml);
            DataTableIndexVO DataTableIndexVO = new DataTableIndexVO("FK_TBLOGDOCUMENTACTION_1");
            // The column list is the same on both paths, since this index has no included columns.
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("LOGDOCID"));

            if (IsSQLServer)
            {
                // The SQL Server script indexes LOGDOCID with FILLFACTOR = 85. Its options leave
                // out IGNORE_DUP_KEY, which the TBLOGDOCUMENT scripts do set.
                DataTableIndexVO.ScriptCreate = "CREATE NONCLUSTERED INDEX[FK_TBLOGDOCUMENTACTION_1] ON [DB_SCHEMA].[TBLOGDOCUMENTACTION](\r\n                                               [LOGDOCID] ASC)\r\n                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, \r\n                                             ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 85) ON[eFormsData]";
            }
            else
            {
                // The plain script names the same single key column.
                DataTableIndexVO.ScriptCreate = "CREATE INDEX FK_TBLOGDOCUMENTACTION_1 ON TBLOGDOCUMENTACTION(LOGDOCID)";
            }

            // There is only one index, so the variable is not reused before the table is added.
            dataTableVO.Indexs.Add(DataTableIndexVO);
            Tables.Add(dataTableVO);
        }

        /// <summary>
        /// Describes TBLOGDOCUMENTPRINTED with one three-column index and appends it to Tables,
        /// following the same pattern as the other two methods.
        /// </summary>
        public void AddTBLogDocumentPrinted(string connectionXml)
        {
            DataTableVO dataTableVO = new DataTableVO("TBLOGDOCUMENTPRINTED", connectionXml);
            DataTableIndexVO DataTableIndexVO = new DataTableIndexVO("IX_TBLOGDOCUMENTPRINTED_1");
            // The key order is LOGDOCID, PRINTEDDATE, PRINTEDSTATUS, and both scripts use it. A
            // filter on LOGDOCID alone can still use the index, but a filter on PRINTEDDATE alone
            // cannot use it as a leading key.
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("LOGDOCID"));
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("PRINTEDDATE"));
            DataTableIndexVO.Columns.Add(new DataTableColumnVO("PRINTEDSTATUS"));

            if (IsSQLServer)
            {
                // This script sets no FILLFACTOR, and the same three columns form the key.
                DataTableIndexVO.ScriptCreate = "CREATE NONCLUSTERED INDEX[IX_TBLOGDOCUMENTPRINTED_1] ON [DB_SCHEMA].[TBLOGDOCUMENTPRINTED](\r\n                                               [LOGDOCID] ASC,\r\n                                               [PRINTEDDATE] ASC,\r\n\t                                           [PRINTEDSTATUS] ASC)\r\n                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, \r\n                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON[eFormsData]";
            }
            else
            {
                DataTableIndexVO.ScriptCreate = "CREATE INDEX IX_TBLOGDOCUMENTPRINTED_1 ON TBLOGDOCUMENTPRINTED(LOGDOCID, PRINTEDDATE, PRINTEDSTATUS)";
            }

            dataTableVO.Indexs.Add(DataTableIndexVO);
            // As in the other methods, the index is attached before the table is added to Tables.
            Tables.Add(dataTableVO);
        }
    }
}
