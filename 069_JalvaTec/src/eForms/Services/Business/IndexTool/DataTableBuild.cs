/*
 * Builds a catalogue of database tables and the indexes each table should have, with the index
 * scripts chosen for either SQL Server or another engine. Each Add method creates one DataTableVO
 * from a fixed upper-case table name and the caller's connectionXml. It may attach
 * DataTableIndexVO entries, each holding its column list and a create script, and then appends the
 * table to Tables. IsSQLServer is read inside each call, so it must be set before the Add methods
 * run. Tables must already hold a list, because every method calls Tables.Add on it directly.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.IndexTool
{
    public partial class DataTableBuild
    {
        /// <summary>
        /// Collects the tables in call order, and each Add call appends exactly one entry. Nothing
        /// checks for repeats, so calling the same Add method twice leaves two entries with the
        /// same table name. For example, with IsSQLServer false, calling AddTBAutomate and then
        /// AddTBColdConnection leaves two entries. The first holds IX_TBAUTOMATE and
        /// FK_TBAUTOMATE_1, and the second holds only FK_TBCOLDCONNECTION_2.
        /// </summary>
        public List<DataTableVO> Tables { get; set; }

        /// <summary>
        /// Chooses which script text each index gets, and sometimes whether an index is added at
        /// all. Because it is read only while an Add method runs, changing it afterwards leaves the
        /// entries already in Tables as they were.
        /// </summary>
        public Boolean IsSQLServer { get; set; }

        /// <summary>
        /// Records only the table name and connection, with an empty set of indexes as far as this
        /// method is concerned. Every other method that adds no index follows the same pattern.
        /// </summary>
        public void AddTBAuthOrganization(string connectionXml)

        {
            DataTableVO t = new DataTableVO("TBAUTHORGANIZATION", connectionXml);
            Tables.Add(t);
        }


        /// <summary>
        /// Adds a table whose index count depends on the engine. SQL Server gets one index,
        /// IX_TBAUTOMATE on INSTANCEID. Other engines get that index plus FK_TBAUTOMATE_1 on
        /// PROCESSDATAID, so the count is two.
        /// </summary>
        public void AddTBAutomate(string connectionXml)
        {
            DataTableVO t = new DataTableVO("TBAUTOMATE", connectionXml);

            DataTableIndexVO ind = new DataTableIndexVO("IX_TBAUTOMATE");
            ind.Columns.Add(new DataTableColumnVO("INSTANCEID"));
            if (IsSQLServer)
            {
                // Unlike most SQL Server scripts here, this one places the index on the eFormsData
                // filegroup instead of PRIMARY. It also refers to the table through the literal
                // [DB_SCHEMA] qualifier instead of a real schema name.
                ind.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBAUTOMATE] ON [DB_SCHEMA].[TBAUTOMATE](
                                               [INSTANCEID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[eFormsData]";

            }
            else
            {
                // On other engines the script has no schema qualifier and no storage options, only
                // the index name, table and column.
                ind.ScriptCreate = "CREATE INDEX IX_TBAUTOMATE ON TBAUTOMATE(INSTANCEID)";
            }
            t.Indexs.Add(ind);

            // Only other engines get the PROCESSDATAID index. A SQL Server build of this table
            // never lists FK_TBAUTOMATE_1.
            if (!IsSQLServer)
            {
                DataTableIndexVO ind_2 = new DataTableIndexVO("FK_TBAUTOMATE_1");
                ind_2.Columns.Add(new DataTableColumnVO("PROCESSDATAID"));
                ind_2.ScriptCreate = "CREATE INDEX FK_TBAUTOMATE_1 ON TBAUTOMATE(PROCESSDATAID)";
                t.Indexs.Add(ind_2);
            }


            Tables.Add(t);
        }


        public void AddTBBodySubject(string connectionXml)

        {
            DataTableVO t = new DataTableVO("TBBODYSUBJECT", connectionXml);
            Tables.Add(t);
        }

        public void AddTBClearableFields(string connectionXml)
        {
            DataTableVO t = new DataTableVO("TBCLEARABLEFIELDS", connectionXml);
            Tables.Add(t);
        }



        /// <summary>
        /// Adds a table whose index list depends on the engine. SQL Server gets
        /// FK_TBCOLDCONNECTION_1 on ID and then FK_TBCOLDCONNECTION_2 on FORMID. Other engines get
        /// only the FORMID index.
        /// </summary>
        public void AddTBColdConnection(string connectionXml)
        {
            DataTableVO t = new DataTableVO("TBCOLDCONNECTION", connectionXml);
            if (IsSQLServer)
            {
                DataTableIndexVO ind = new DataTableIndexVO("FK_TBCOLDCONNECTION_1");
                ind.Columns.Add(new DataTableColumnVO("ID"));
                ind.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBCOLDCONNECTION_1] ON [DB_SCHEMA].[TBCOLDCONNECTION](
                                               [ID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
                t.Indexs.Add(ind);
            }

            // The FORMID index is added for both engines, and only its script text differs between
            // them.
            DataTableIndexVO ind2 = new DataTableIndexVO("FK_TBCOLDCONNECTION_2");
            ind2.Columns.Add(new DataTableColumnVO("FORMID"));
            if (IsSQLServer)
            {
                ind2.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBCOLDCONNECTION_2] ON [DB_SCHEMA].[TBCOLDCONNECTION](
                                               [FORMID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";


            }
            else
            {
                ind2.ScriptCreate = " CREATE INDEX FK_TBCOLDCONNECTION_2 ON TBCOLDCONNECTION(FORMID)";
            }
            t.Indexs.Add(ind2);

            Tables.Add(t);
        }

        public void AddTBColdFileGeneratorInstance(string connectionXml)
        {
            DataTableVO t = new DataTableVO("TBCOLDFILEGENERATORINSTANCE", connectionXml);
            Tables.Add(t);
        }


        public void AddTBColdInstance(string connectionXml)
        {
            DataTableVO t = new DataTableVO("TBCOLDINSTANCE", connectionXml);
            Tables.Add(t);
        }



        /// <summary>
        /// Adds three indexes whatever the engine: one on USERID, one on COLDCONNECTIONID, and a
        /// composite index covering both of those columns plus FIELDNAME.
        /// </summary>
        public void AddTBColdPermission(string connectionXml)
        {
            DataTableVO t = new DataTableVO("TBCOLDPERMISSION", connectionXml);


            DataTableIndexVO ind = new DataTableIndexVO("FK_TBCOLDPERMISSION_1");
            ind.Columns.Add(new DataTableColumnVO("USERID"));
            if (IsSQLServer)
            {
                ind.ScriptCreate = @" CREATE NONCLUSTERED INDEX[FK_TBCOLDPERMISSION_1] ON [DB_SCHEMA].[TBCOLDPERMISSION](
                                                [USERID] ASC)
                                         WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                              DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                ind.ScriptCreate = "CREATE INDEX FK_TBCOLDPERMISSION_1 ON TBCOLDPERMISSION(USERID)";
            }

            t.Indexs.Add(ind);

            DataTableIndexVO ind2 = new DataTableIndexVO("FK_TBCOLDPERMISSION_2");
            ind2.Columns.Add(new DataTableColumnVO("COLDCONNECTIONID"));
            if (IsSQLServer)
            {
                ind2.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBCOLDPERMISSION_2] ON [DB_SCHEMA].[TBCOLDPERMISSION](
                                                [COLDCONNECTIONID] ASC)
                                         WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                              DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                ind2.ScriptCreate = "CREATE INDEX FK_TBCOLDPERMISSION_2 ON TBCOLDPERMISSION(COLDCONNECTIONID)";
            }
            t.Indexs.Add(ind2);

            // The composite index's Columns list is filled in the same order as the key columns in
            // both scripts: USERID, COLDCONNECTIONID, FIELDNAME. When one of them is edited, the
            // other has to change to match, so the recorded columns keep describing the script.
            DataTableIndexVO ind3 = new DataTableIndexVO("FK_TBCOLDPERMISSION_3");
            ind3.Columns.Add(new DataTableColumnVO("USERID"));
            ind3.Columns.Add(new DataTableColumnVO("COLDCONNECTIONID"));
            ind3.Columns.Add(new DataTableColumnVO("FIELDNAME"));
            if (IsSQLServer)
            {
                // Only this SQL Server script sets FILLFACTOR = 90. The two single-column indexes
                // on this table carry no fill factor.
                ind3.ScriptCreate = @"CREATE NONCLUSTERED INDEX [FK_TBCOLDPERMISSION_3] ON [DB_SCHEMA].[TBCOLDPERMISSION](
                                                [USERID] ASC,
                                                [COLDCONNECTIONID] ASC,
                                                [FIELDNAME] ASC)
                                        WITH(PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON, FILLFACTOR = 90) ON[PRIMARY]";
            }
            else
            {
                ind3.ScriptCreate = "CREATE INDEX FK_TBCOLDPERMISSION_3 ON TBCOLDPERMISSION(USERID,COLDCONNECTIONID,FIELDNAME)";
            }
            t.Indexs.Add(ind3);

            Tables.Add(t);
        }


        public void AddTBConnection(string connectionXml)
        {
            DataTableVO t = new DataTableVO("TBCONNECTION", connectionXml);
            Tables.Add(t);
        }



        public void AddTBContingencySeries(string connectionXml)
        {
            DataTableVO t = new DataTableVO("TBCONTINGENCYSERIES", connectionXml);
            Tables.Add(t);
        }

        /// <summary>
        /// The ID index is added only for SQL Server. On other engines the table is appended with
        /// no index at all.
        /// </summary>
        public void AddTBCteConnection(string connectionXml)
        {
            DataTableVO t = new DataTableVO("TBCTECONNECTION", connectionXml);

            DataTableIndexVO ind = new DataTableIndexVO("FK_TBCTECONNECTION_1");
            ind.Columns.Add(new DataTableColumnVO("ID"));
            if (IsSQLServer)
            {
                ind.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBCTECONNECTION_1] ON [DB_SCHEMA].[TBCTECONNECTION](
                                              [ID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
                t.Indexs.Add(ind);
            }
            Tables.Add(t);
        }

        /// <summary>
        /// Although the index name starts with PK_, the script creates an ordinary nonclustered
        /// index and not a primary key constraint. The index exists only when IsSQLServer is true.
        /// </summary>
        public void AddTBDataBaseConnection(string connectionXml)
        {
            DataTableVO t = new DataTableVO("TBDATABASECONNECTION", connectionXml);

            if (IsSQLServer)
            {
                DataTableIndexVO ind = new DataTableIndexVO("PK_TBDATABASECONNECTION_ID");
                ind.Columns.Add(new DataTableColumnVO("ID"));
                ind.ScriptCreate = @"CREATE NONCLUSTERED INDEX[PK_TBDATABASECONNECTION_ID] ON [DB_SCHEMA].[TBDATABASECONNECTION](
                                               [ID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
                t.Indexs.Add(ind);

            }
            Tables.Add(t);
        }


        /// <summary>
        /// Works like AddTBDataBaseConnection. It adds one nonclustered index on ID for SQL Server
        /// and no index for other engines.
        /// </summary>
        public void AddTBDataBaseInputConnection(string connectionXml)
        {
            DataTableVO t = new DataTableVO("TBDATABASEINPUTCONNECTION", connectionXml);

            if (IsSQLServer)
            {
                DataTableIndexVO ind = new DataTableIndexVO("FK_TBDATABASEINPUTCONNECTION_1");
                ind.Columns.Add(new DataTableColumnVO("ID"));
                ind.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBDATABASEINPUTCONNECTION_1] ON [DB_SCHEMA].[TBDATABASEINPUTCONNECTION](
                                               [ID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
                t.Indexs.Add(ind);

            }
            Tables.Add(t);
        }

        public void AddTBDepartment(string connectionXml)
        {
            DataTableVO t = new DataTableVO("TBDEPARTMENT", connectionXml);
            Tables.Add(t);
        }


        public void AddTBDestConsultation(string connectionXml)
        {
            DataTableVO t = new DataTableVO("TBDESTCONSULTATION", connectionXml);
            Tables.Add(t);
        }


        public void AddTBDestManualConsultation(string connectionXml)
        {
            DataTableVO t = new DataTableVO("TBDESTMANUALCONSULTATION", connectionXml);
            Tables.Add(t);
        }

        public void AddTBDfeConfig(string connectionXml)
        {
            DataTableVO t = new DataTableVO("TBDFECONFIG", connectionXml);
            Tables.Add(t);
        }


        public void AddTBDfeInstance(string connectionXml)
        {
            DataTableVO t = new DataTableVO("TBDFEINSTANCE", connectionXml);
            Tables.Add(t);
        }


        /// <summary>
        /// Adds three indexes for both engines. On SQL Server, REPROCESS is an INCLUDE column and
        /// not part of the key. On other engines it is simply the last key column.
        /// </summary>
        public void AddTBDfeResult(string connectionXml)
        {


            DataTableVO t = new DataTableVO("TBDFERESULT", connectionXml);

            DataTableIndexVO ind = new DataTableIndexVO("IX_TBDFERESULT_1");
            // The Columns list holds five entries for both engines, with REPROCESS last. Because
            // of that, the list does not show whether a column is a key column or only included,
            // and only the script makes that distinction.
            ind.Columns.Add(new DataTableColumnVO("CNPJBASE"));
            ind.Columns.Add(new DataTableColumnVO("CNPJORDEM"));
            ind.Columns.Add(new DataTableColumnVO("CNPJDV"));
            ind.Columns.Add(new DataTableColumnVO("NSU"));
            ind.Columns.Add(new DataTableColumnVO("REPROCESS"));
            if (IsSQLServer)
            {
                // The key order is CNPJBASE, CNPJORDEM, CNPJDV, NSU, and REPROCESS is carried in
                // the INCLUDE clause.
                ind.ScriptCreate = @"CREATE NONCLUSTERED INDEX [IX_TBDFERESULT_1] ON [DB_SCHEMA].[TBDFERESULT](
                                                  [CNPJBASE] ASC,
                                                  [CNPJORDEM] ASC,
                                                  [CNPJDV] ASC,
                                                  [NSU] ASC)
                                           INCLUDE(
                                                   [REPROCESS])
                                           WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF,
                                                DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";

            }
            else
            {
                // The script for other engines has no INCLUDE form, so it lists all five columns
                // as index keys in the same order.
                ind.ScriptCreate = "CREATE INDEX IX_TBDFERESULT_1 ON TBDFERESULT (CNPJBASE, CNPJORDEM, CNPJDV, NSU, REPROCESS)";
            }

            t.Indexs.Add(ind);


            // A single-column index on DATERESULT, with the same key on both engines.
            DataTableIndexVO ind2 = new DataTableIndexVO("IX_TBDFERESULT_2");
            ind2.Columns.Add(new DataTableColumnVO("DATERESULT"));
            if (IsSQLServer)
            {
                ind2.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBDFERESULT_2] ON [DB_SCHEMA].[TBDFERESULT](        
                                               [DATERESULT] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                ind2.ScriptCreate = "CREATE INDEX IX_TBDFERESULT_2 ON TBDFERESULT(DATERESULT)";
            }

            t.Indexs.Add(ind2);


            // Keys on NSU. On SQL Server REPROCESS is included, and on other engines it becomes a
            // second key column. The list again records both columns either way.
            DataTableIndexVO ind3 = new DataTableIndexVO("IX_TBDFERESULT_3");
            ind3.Columns.Add(new DataTableColumnVO("NSU"));
            ind3.Columns.Add(new DataTableColumnVO("REPROCESS"));

            if (IsSQLServer)
            {
                ind3.ScriptCreate = @"CREATE NONCLUSTERED INDEX [IX_TBDFERESULT_3] ON [DB_SCHEMA].[TBDFERESULT](
                                                    [NSU] ASC)
                                             INCLUDE(
                                                     [REPROCESS])
                                             WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF,
                                                  DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";

            }
            else
            {
                ind3.ScriptCreate = "CREATE INDEX IX_TBDFERESULT_3 ON TBDFERESULT (NSU, REPROCESS)";
            }

            t.Indexs.Add(ind3);

            Tables.Add(t);
        }





        /// <summary>
        /// Adds a single seven-column index. The key order is the same on both engines, and the
        /// Columns list follows that order.
        /// </summary>
        public void AddTBDfeNsuFailure(string connectionXml)
        {
            DataTableVO t = new DataTableVO("TBDFENSUFAILURE", connectionXml);


            DataTableIndexVO ind = new DataTableIndexVO("IX_TBDFENSUFAILURE_1");
            ind.Columns.Add(new DataTableColumnVO("CNPJBASE"));
            ind.Columns.Add(new DataTableColumnVO("CNPJORDEM"));
            ind.Columns.Add(new DataTableColumnVO("CNPJDV"));
            ind.Columns.Add(new DataTableColumnVO("KIND"));
            ind.Columns.Add(new DataTableColumnVO("STATUS"));
            ind.Columns.Add(new DataTableColumnVO("LASTCONSULTATION"));
            ind.Columns.Add(new DataTableColumnVO("STARTDATE"));

            if (IsSQLServer)
            {
                // Unlike the first TBDFERESULT index, this script has no INCLUDE clause, so all
                // seven listed columns are key columns.
                ind.ScriptCreate = @"CREATE NONCLUSTERED INDEX [IX_TBDFENSUFAILURE_1] ON [DB_SCHEMA].[TBDFENSUFAILURE](
                                                  [CNPJBASE] ASC,
                                                  [CNPJORDEM] ASC,
                                                  [CNPJDV] ASC,
                                                  [KIND] ASC,
                                                  [STATUS] ASC,
                                                  [LASTCONSULTATION] ASC,
                                                  [STARTDATE] ASC)                                          
                                           WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF,
                                                DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";

            }
            else
            {
                ind.ScriptCreate = "CREATE INDEX IX_TBDFENSUFAILURE_1 ON TBDFENSUFAILURE (CNPJBASE, CNPJORDEM, CNPJDV, KIND, STATUS, LASTCONSULTATION, STARTDATE)";
            }

            t.Indexs.Add(ind);


            Tables.Add(t);

        }


        /// <summary>
        /// Each of the three document search tables is recorded with no index, whatever the engine.
        /// </summary>
        public void AddTBDocSearchCte(string connectionXml)
        {
            DataTableVO t = new DataTableVO("TBDOCSEARCHCTE", connectionXml);
            Tables.Add(t);
        }

        public void AddTBDocSearchMdfe(string connectionXml)
        {
            DataTableVO t = new DataTableVO("TBDOCSEARCHMDFE", connectionXml);
            Tables.Add(t);
        }

        public void AddTBDocSearchNfe(string connectionXml)
        {
            DataTableVO t = new DataTableVO("TBDOCSEARCHNFE", connectionXml);
            Tables.Add(t);
        }





        /// <summary>
        /// Adds the PRINTERID index for both engines. The ID index is added only for SQL Server, so
        /// that build holds two indexes and other builds hold one.
        /// </summary>
        public void AddTBDpsConnection(string connectionXml)
        {
            DataTableVO t = new DataTableVO("TBDPSCONNECTION", connectionXml);

            DataTableIndexVO ind = new DataTableIndexVO("FK_TBDPSCONNECTION_1");
            ind.Columns.Add(new DataTableColumnVO("PRINTERID"));
            if (IsSQLServer)
            {
                ind.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBDPSCONNECTION_1] ON [DB_SCHEMA].[TBDPSCONNECTION](
                                               [PRINTERID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                ind.ScriptCreate = "CREATE INDEX FK_TBDPSCONNECTION_1 ON TBDPSCONNECTION(PRINTERID)";
            }

            t.Indexs.Add(ind);

            // This second check on IsSQLServer runs after the PRINTERID index has already been
            // attached. On SQL Server the ID index therefore comes second in the list.
            if (IsSQLServer)
            {
                DataTableIndexVO ind2 = new DataTableIndexVO("FK_TBDPSCONNECTION_2");
                ind2.Columns.Add(new DataTableColumnVO("ID"));
                ind2.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBDPSCONNECTION_2] ON [DB_SCHEMA].[TBDPSCONNECTION](
                                               [ID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
                t.Indexs.Add(ind2);
            }




            Tables.Add(t);
        }



        /// <summary>
        /// Both of the next two tables are appended with no indexes.
        /// </summary>
        public void AddTBDriver(string connectionXml)
        {
            DataTableVO t = new DataTableVO("TBDRIVER", connectionXml);
            Tables.Add(t);
        }


        public void AddTBDynamicField(string connectionXml)
        {
            DataTableVO t = new DataTableVO("TBDYNAMICFIELD", connectionXml);
            Tables.Add(t);
        }


        /// <summary>
        /// Adds two single-column indexes, on SERVERID and on BODYSUBJECTID, for both engines, and
        /// only the script text varies.
        /// </summary>
        public void AddTBEmailAccount(string connectionXml)
        {
            DataTableVO t = new DataTableVO("TBEMAILACCOUNT", connectionXml);

            DataTableIndexVO ind = new DataTableIndexVO("FK_TBEMAILACCOUNT_1");
            ind.Columns.Add(new DataTableColumnVO("SERVERID"));

            if (IsSQLServer)
            {
                ind.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBEMAILACCOUNT_1] ON [DB_SCHEMA].[TBEMAILACCOUNT](
                                               [SERVERID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                ind.ScriptCreate = "CREATE INDEX FK_TBEMAILACCOUNT_1 ON TBEMAILACCOUNT(SERVERID)";
            }

            t.Indexs.Add(ind);


            // The BODYSUBJECTID index is listed second whatever the engine, so the list order
            // stays the same between builds.
            DataTableIndexVO ind2 = new DataTableIndexVO("FK_TBEMAILACCOUNT_2");
            ind2.Columns.Add(new DataTableColumnVO("BODYSUBJECTID"));

            if (IsSQLServer)
            {
                ind2.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBEMAILACCOUNT_2] ON [DB_SCHEMA].[TBEMAILACCOUNT](
                                               [BODYSUBJECTID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                ind2.ScriptCreate = "CREATE INDEX FK_TBEMAILACCOUNT_2 ON TBEMAILACCOUNT(BODYSUBJECTID)";
            }

            t.Indexs.Add(ind2);

            Tables.Add(t);
        }


        /// <summary>
        /// Same pattern as AddTBEmailAccount. It adds an EMAILACCOUNTID index and then a USERID
        /// index for both engines.
        /// </summary>
        public void AddTBEmailPermission(string connectionXml)
        {
            DataTableVO t = new DataTableVO("TBEMAILPERMISSION", connectionXml);

            DataTableIndexVO ind = new DataTableIndexVO("FK_TBEMAILPERMISSION_1");
            ind.Columns.Add(new DataTableColumnVO("EMAILACCOUNTID"));

            if (IsSQLServer)
            {
                ind.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBEMAILPERMISSION_1] ON [DB_SCHEMA].[TBEMAILPERMISSION](
                                               [EMAILACCOUNTID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                ind.ScriptCreate = "CREATE INDEX FK_TBEMAILPERMISSION_1 ON TBEMAILPERMISSION(EMAILACCOUNTID)";
            }
            t.Indexs.Add(ind);

            DataTableIndexVO ind2 = new DataTableIndexVO("FK_TBEMAILPERMISSION_2");
            ind2.Columns.Add(new DataTableColumnVO("USERID"));

            if (IsSQLServer)
            {
                ind2.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBEMAILPERMISSION_2] ON [DB_SCHEMA].[TBEMAILPERMISSION](
                                               [USERID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                ind2.ScriptCreate = "CREATE INDEX FK_TBEMAILPERMISSION_2 ON TBEMAILPERMISSION(USERID)";
            }
            t.Indexs.Add(ind2);

            Tables.Add(t);
        }


        /// <summary>
        /// Adds indexes on COLDBODYSUBJECTID and then on B2BBODYSUBJECTID for both engines.
        /// </summary>
        public void AddTBEmailServer(string connectionXml)
        {
            DataTableVO t = new DataTableVO("TBEMAILSERVER", connectionXml);

            DataTableIndexVO ind = new DataTableIndexVO("FK_TBEMAILSERVER_1");
            ind.Columns.Add(new DataTableColumnVO("COLDBODYSUBJECTID"));

            if (IsSQLServer)
            {
                ind.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBEMAILSERVER_1] ON [DB_SCHEMA].[TBEMAILSERVER](
                                               [COLDBODYSUBJECTID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                ind.ScriptCreate = "CREATE INDEX FK_TBEMAILSERVER_1 ON TBEMAILSERVER(COLDBODYSUBJECTID)";
            }
            t.Indexs.Add(ind);


            DataTableIndexVO ind2 = new DataTableIndexVO("FK_TBEMAILSERVER_2");
            ind2.Columns.Add(new DataTableColumnVO("B2BBODYSUBJECTID"));

            if (IsSQLServer)
            {
                ind2.ScriptCreate = @"CREATE NONCLUSTERED INDEX[FK_TBEMAILSERVER_2] ON [DB_SCHEMA].[TBEMAILSERVER](
                                               [B2BBODYSUBJECTID] ASC)
                                        WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, 
                                             DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]";
            }
            else
            {
                ind2.ScriptCreate = "CREATE INDEX FK_TBEMAILSERVER_2 ON TBEMAILSERVER(B2BBODYSUBJECTID)";
            }
            t.Indexs.Add(ind2);

            Tables.Add(t);
        }






        /// <summary>
        /// Adds two indexes whose keys both begin with LOGDOCID. The second one adds ENTRYTYPE. On
        /// SQL Server both are placed on the eFormsData filegroup with FILLFACTOR = 85.
        /// </summary>
        public void AddTBEntryDocument(string connectionXml)
        {
            DataTableVO t = new DataTableVO("TBENTRYDOCUMENT", connectionXml);


            DataTableIndexVO ind = new DataTableIndexVO("IX_TBENTRYDOCUMENT_1");
            ind.Columns.Add(new DataTableColumnVO("LOGDOCID"));


            if (IsSQLServer)
            {
                // This script differs from most of the single-column SQL Server indexes in this
                // class in two ways. It targets the eFormsData filegroup instead of PRIMARY, and
                // it sets a fill factor of 85.
                ind.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBENTRYDOCUMENT_1] ON [DB_SCHEMA].[TBENTRYDOCUMENT](
                                          [LOGDOCID] ASC)
                                   WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, 
                                        ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 85) ON[eFormsData]";
            }
            else
            {
                ind.ScriptCreate = "CREATE INDEX IX_TBENTRYDOCUMENT_1 ON TBENTRYDOCUMENT (LOGDOCID)";
            }
            t.Indexs.Add(ind);

            // The composite key starts with the same column as IX_TBENTRYDOCUMENT_1, so the two
            // Columns lists share their first entry.
            DataTableIndexVO ind2 = new DataTableIndexVO("IX_TBENTRYDOCUMENT_2");
            ind2.Columns.Add(new DataTableColumnVO("LOGDOCID"));
            ind2.Columns.Add(new DataTableColumnVO("ENTRYTYPE"));

            if (IsSQLServer)
            {
                // ENTRYTYPE has no ASC keyword here, so SQL Server sorts it ascending by default,
                // matching LOGDOCID.
                ind2.ScriptCreate = @"CREATE NONCLUSTERED INDEX[IX_TBENTRYDOCUMENT_2] ON [DB_SCHEMA].[TBENTRYDOCUMENT](
                                          [LOGDOCID] ASC,
                                          [ENTRYTYPE])
                                   WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, 
                                        ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, FILLFACTOR = 85) ON[eFormsData]";
            }
            else
            {
                // The script for other engines keeps the same two-column order, LOGDOCID then
                // ENTRYTYPE, as the Columns list.
                ind2.ScriptCreate = "CREATE INDEX IX_TBENTRYDOCUMENT_2 ON TBENTRYDOCUMENT (LOGDOCID,ENTRYTYPE)";
            }


            t.Indexs.Add(ind2);

            Tables.Add(t);
        }




        /// <summary>
        /// Records the table name and connection only, with no index for either engine.
        /// </summary>
        public void AddTBEntryExecutor(string connectionXml)
        {
            DataTableVO t = new DataTableVO("TBENTRYEXECUTOR", connectionXml);
            Tables.Add(t);
        }


        /// <summary>
        /// Like the plain methods above, this appends one table entry with no index, whatever
        /// IsSQLServer holds.
        /// </summary>
        public void AddTBEntryInstance(string connectionXml)
        {
            DataTableVO t = new DataTableVO("TBENTRYINSTANCE", connectionXml);
            Tables.Add(t);
        }




    }
}
