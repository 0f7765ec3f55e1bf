/*
 * Copies configuration tables, and through separate calls recent send-process or log records, from
 * the current database into a destination database described by an ExportDatabaseConfigVO. The
 * constructor fills three shared maps: each exportable table with its key and foreign keys, and
 * two sets of batched queries keyed by the same table names. ExportConfig, ExportSendProcess and
 * ExportLogs each drop the destination constraints, read source rows into an ExportTableVO's
 * DataSet, rewrite chosen columns in memory and write them through the DAO in their own
 * transactions. They restore the constraints at the end or after a failed write.
 * GetTotalRegistersToExport sizes the work, and RemoveTableToExport trims the table map for the
 * providers in use.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Data;
using System.Text.RegularExpressions;
using log4net;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.Processor.Core;

namespace JalvaTec.eForms.Services.Business.ExportDatabaseConfig
{
    /// <summary>
    /// Implementation of the IExportDatabaseConfigService Interface.
    /// </summary>
    public class ExportDatabaseConfigServiceImpl : IExportDatabaseConfigService, IBusinessService
    {
        //Definição de tabelas que poderão ser exportadas para outro banco de dados e seus relacionamentos
        private IDictionary<string, ExportTableVO> _exportTables;
        /// <summary>
        /// Batched queries used by ExportSendProcess and by the ConfigAndProcess count. Each key is
        /// also looked up in _exportTables, whose ExportTableVO receives the rows read for that
        /// key, so a key missing there would throw KeyNotFoundException.
        /// </summary>
        private IDictionary<string, DataTableToSelect> _processTablesToSelect;
        /// <summary>
        /// Same shape as _processTablesToSelect, used by ExportLogs and the ConfigAndLogs count.
        /// Its keys must also exist in _exportTables. TBPROCESS is absent here, so log rows are
        /// exported without their processes.
        /// </summary>
        private IDictionary<string, DataTableToSelect> _logsTablesToSelect;

        /// <summary>
        /// Every progress and error message of the export paths in this class goes to this one
        /// logger.
        /// </summary>
        private readonly ILog _log = LogFactory.Instance.GetLogger(LogFactory.ExportConfig);

        /// <summary>
        /// Runs once per instance and is the only place entries are added. Removals made by
        /// RemoveTableToExport, and the DataSets that reads leave in each ExportTableVO, therefore
        /// last for the life of the object and are seen by every later call.
        /// </summary>
        public ExportDatabaseConfigServiceImpl()
        {
            // In the plain form the first argument is the table name and the second its key
            // column, null where the table has none of its own. Each ForeignKeyVO names a column
            // of this table, then the table and column it points at, using the same names as the
            // map keys. The whole dictionary is passed to SimpleWriteData and WriteData along with
            // the table being written.
            _exportTables = new Dictionary<string, ExportTableVO>();
            _exportTables["TBBODYSUBJECT"] = new ExportTableVO("TBBODYSUBJECT", "ID");
            _exportTables["TBCLEARABLEFIELDS"] = new ExportTableVO("TBCLEARABLEFIELDS", "ID");
            _exportTables["TBCOLDINSTANCE"] = new ExportTableVO("TBCOLDINSTANCE", "ID");
            // The only entry given an extra, shorter table name. ExportConfig still matches it by
            // the full name TBCOLDFILEGENERATORINSTANCE when it resets REGISTERED.
            _exportTables["TBCOLDFILEGENERATORINSTANCE"] = new ExportTableVO("TBCOLDFILEGENERATORINSTANCE", "ID", "TBCOLDFILEGENINSTANCE");
            _exportTables["TBCONNECTION"] = new ExportTableVO("TBCONNECTION", "ID");
            _exportTables["TBCONTINGENCYSERIES"] = new ExportTableVO(false, "TBCONTINGENCYSERIES"
                                                        , "ID"
                                                        );
            // From here on, the connection subtype tables use ID both as their own identity and as
            // the reference to TBCONNECTION.ID, so each subtype row shares its number with a
            // connection row. This one passes a single ForeignKeyVO instead of an array.
            _exportTables["TBCTECONNECTION"] = new ExportTableVO("TBCTECONNECTION", null
                                                            , new ForeignKeyVO("ID", "TBCONNECTION", "ID")
                                                            );
            _exportTables["TBDATABASECONNECTION"] = new ExportTableVO("TBDATABASECONNECTION", null, new ForeignKeyVO[]{
                new ForeignKeyVO("ID", "TBCONNECTION", "ID")
            });
            _exportTables["TBDATABASEINPUTCONNECTION"] = new ExportTableVO("TBDATABASEINPUTCONNECTION", null, new ForeignKeyVO[]{
                new ForeignKeyVO("ID", "TBCONNECTION", "ID")
            });
            _exportTables["TBDRIVER"] = new ExportTableVO("TBDRIVER", "ID");
            _exportTables["TBDYNAMICFIELD"] = new ExportTableVO("TBDYNAMICFIELD", "ID");
            _exportTables["TBENTRYINSTANCE"] = new ExportTableVO("TBENTRYINSTANCE", "ID");
            // An entry executor points at both an entry instance and a cold instance, so both of
            // those tables are listed before it.
            _exportTables["TBENTRYEXECUTOR"] = new ExportTableVO("TBENTRYEXECUTOR", "ID", new ForeignKeyVO[]{
                new ForeignKeyVO("ENTRYINSTANCEID", "TBENTRYINSTANCE", "ID"),
                new ForeignKeyVO("COLDINSTANCEID", "TBCOLDINSTANCE", "ID")
            });
            _exportTables["TBFILECONNECTION"] = new ExportTableVO("TBFILECONNECTION", null, new ForeignKeyVO[]{
                new ForeignKeyVO("ID", "TBCONNECTION", "ID")
            });
            _exportTables["TBFORM"] = new ExportTableVO("TBFORM", "ID");
            _exportTables["TBFORMATFIELDS"] = new ExportTableVO("TBFORMATFIELDS", "ID");
            _exportTables["TBFORMCONNECTION"] = new ExportTableVO("TBFORMCONNECTION", null, new ForeignKeyVO[]{
                new ForeignKeyVO("ID", "TBCONNECTION", "ID")
            });
            _exportTables["TBFORMULARYSETTINGS"] = new ExportTableVO("TBFORMULARYSETTINGS", "ID");
            _exportTables["TBMDFEFORMULARYSETTINGS"] = new ExportTableVO("TBMDFEFORMULARYSETTINGS", "ID");
            _exportTables["TBINPUTCONNECTION"] = new ExportTableVO("TBINPUTCONNECTION", null, new ForeignKeyVO[]{
                new ForeignKeyVO("ID", "TBCONNECTION", "ID")
            });
            _exportTables["TBINSTANCE"] = new ExportTableVO("TBINSTANCE", "ID");
            _exportTables["TBINTEGRATION"] = new ExportTableVO("TBINTEGRATION", "ID");
            // TBMAPPER rows point at TBFORM, and TBFORMULARY further down points at TBMAPPER,
            // which forms a chain of references across three tables.
            _exportTables["TBMAPPER"] = new ExportTableVO("TBMAPPER", "ID", new ForeignKeyVO[]{
                new ForeignKeyVO("FORMID", "TBFORM", "ID")
            });
            _exportTables["TBNFECONNECTION"] = new ExportTableVO("TBNFECONNECTION", null, new ForeignKeyVO[]{
                new ForeignKeyVO("ID", "TBCONNECTION", "ID")
            });
            _exportTables["TBMDFECONNECTION"] = new ExportTableVO("TBMDFECONNECTION", null, new ForeignKeyVO[]{
                new ForeignKeyVO("ID", "TBCONNECTION", "ID")
            });
            _exportTables["TBPRINTER"] = new ExportTableVO("TBPRINTER", "ID", new ForeignKeyVO[]{
                new ForeignKeyVO("DRIVERID", "TBDRIVER", "ID")
            });
            // Declared with the table name only, with no key column or foreign keys, in the same
            // way as TBPARLIMDOCS and TBPARMANDB further down.
            _exportTables["TBPRINTERKEYS"] = new ExportTableVO("TBPRINTERKEYS");
            _exportTables["TBTHREADJOB"] = new ExportTableVO("TBTHREADJOB", "ID", new ForeignKeyVO[]{
                new ForeignKeyVO("INSTANCEID", "TBINSTANCE", "ID"),
                new ForeignKeyVO("COLDINSTANCEID", "TBCOLDINSTANCE", "ID")
            });
            _exportTables["TBDEPARTMENT"] = new ExportTableVO("TBDEPARTMENT", "ID");
            // MASTERID refers back to TBUSER itself, so one user row can depend on another row of
            // the same table.
            _exportTables["TBUSER"] = new ExportTableVO("TBUSER", "ID", new ForeignKeyVO[]{
                new ForeignKeyVO("MASTERID", "TBUSER", "ID"),
                new ForeignKeyVO("DEPARTMENTID", "TBDEPARTMENT", "ID")
            });
            // Both USERID and GROUPID point at TBUSER.ID, so groups and their members are stored
            // in the same user table.
            _exportTables["TBUSERGROUP"] = new ExportTableVO("TBUSERGROUP", null, new ForeignKeyVO[]{
                new ForeignKeyVO("USERID", "TBUSER", "ID"),
                new ForeignKeyVO("GROUPID", "TBUSER", "ID")
            });
            // GROUPID refers back to this table. OUTPUTID points at TBCONNECTION and is the column
            // ConvertJobSefaz may overwrite when jobs are converted.
            _exportTables["TBNDDLINKCOMPONENT"] = new ExportTableVO("TBNDDLINKCOMPONENT", "ID", new ForeignKeyVO[]{
                new ForeignKeyVO("GROUPID", "TBNDDLINKCOMPONENT", "ID"),
                new ForeignKeyVO("OUTPUTID", "TBCONNECTION", "ID")
            });
            _exportTables["TBEMAILSERVER"] = new ExportTableVO("TBEMAILSERVER", "ID", new ForeignKeyVO[]{
                new ForeignKeyVO("COLDBODYSUBJECTID", "TBBODYSUBJECT", "ID"),
                new ForeignKeyVO("B2BBODYSUBJECTID", "TBBODYSUBJECT", "ID")
            });
            _exportTables["TBEMAILACCOUNT"] = new ExportTableVO("TBEMAILACCOUNT", "ID", new ForeignKeyVO[]{
                new ForeignKeyVO("SERVERID", "TBEMAILSERVER", "ID"),
                new ForeignKeyVO("BODYSUBJECTID", "TBBODYSUBJECT", "ID")
            });
            _exportTables["TBEMAILPERMISSION"] = new ExportTableVO("TBEMAILPERMISSION", null, new ForeignKeyVO[]{
                new ForeignKeyVO("EMAILACCOUNTID", "TBEMAILACCOUNT", "ID"),
                new ForeignKeyVO("USERID", "TBUSER", "ID"),
            });
            // The job table references more tables than any other entry. Depending on the config
            // flags, ExportConfig also rewrites its SVCCONNECTIONID, ENTRYXML, JOBNAME, JOBKEY and
            // JOBKEYEVENTS columns before writing.
            _exportTables["TBNDDJOB"] = new ExportTableVO("TBNDDJOB", "ID", new ForeignKeyVO[]{
                new ForeignKeyVO("THREADID", "TBTHREADJOB", "ID"),
                new ForeignKeyVO("INPUTCONNECTIONID", "TBCONNECTION", "ID"),
                new ForeignKeyVO("NDDLINKCOMPONENTID", "TBNDDLINKCOMPONENT", "ID"),
                new ForeignKeyVO("FORMULARYSETTINGSID", "TBFORMULARYSETTINGS", "ID"),
                new ForeignKeyVO("MDFEFORMULARYSETTINGSID", "TBMDFEFORMULARYSETTINGS", "ID"),
                new ForeignKeyVO("B2BEMAILACCOUNTID", "TBEMAILACCOUNT", "ID"),
                new ForeignKeyVO("B2BBODYSUBJECTID", "TBBODYSUBJECT", "ID"),
                new ForeignKeyVO("DYNAMICFIELDID", "TBDYNAMICFIELD", "ID"),
                new ForeignKeyVO("CLEARABLEFIELDSID", "TBCLEARABLEFIELDS", "ID"),
                new ForeignKeyVO("INTEGRATIONID", "TBINTEGRATION", "ID"),
                new ForeignKeyVO("FORMATFIELDSID", "TBFORMATFIELDS", "ID"),
                new ForeignKeyVO("ENTRYEXECUTORID", "TBENTRYEXECUTOR", "ID"),
                new ForeignKeyVO("EVENTEXECUTORID", "TBTHREADJOB", "ID"),
                new ForeignKeyVO("SVCCONNECTIONID", "TBCONNECTION", "ID")
            });
            _exportTables["TBMONITORPERMISSION"] = new ExportTableVO("TBMONITORPERMISSION", null, new ForeignKeyVO[]{
                new ForeignKeyVO("NDDJOBID", "TBNDDJOB", "ID"),
                new ForeignKeyVO("USERID", "TBUSER", "ID"),
            });
            // A cold connection extends a TBCONNECTION row through ID and also points at a form.
            // ExportConfig may rewrite its TABLENAME, METADATAFILE and COMPILED columns.
            _exportTables["TBCOLDCONNECTION"] = new ExportTableVO("TBCOLDCONNECTION", null, new ForeignKeyVO[]{
                new ForeignKeyVO("ID", "TBCONNECTION", "ID"),
                new ForeignKeyVO("FORMID", "TBFORM", "ID")
            });
            _exportTables["TBCOLDPERMISSION"] = new ExportTableVO("TBCOLDPERMISSION", null, new ForeignKeyVO[]{
                new ForeignKeyVO("COLDCONNECTIONID", "TBCONNECTION", "ID"),
                new ForeignKeyVO("USERID", "TBUSER", "ID")
            });
            // PARENTID makes formularies a tree inside one table, and both PRINTERID and
            // PRINTERCONTINGENCYID point at TBPRINTER.
            _exportTables["TBFORMULARY"] = new ExportTableVO("TBFORMULARY", "ID", new ForeignKeyVO[]{
                new ForeignKeyVO("MAPPERID", "TBMAPPER", "ID"),
                new ForeignKeyVO("NDDJOBID", "TBNDDJOB", "ID"),
                new ForeignKeyVO("PARENTID", "TBFORMULARY", "ID"),
                new ForeignKeyVO("PRINTERID", "TBPRINTER", "ID"),
                new ForeignKeyVO("PRINTERCONTINGENCYID", "TBPRINTER", "ID"),
                new ForeignKeyVO("COLDCONNECTIONID", "TBCOLDCONNECTION", "ID")
            });
            _exportTables["TBDPSCONNECTION"] = new ExportTableVO("TBDPSCONNECTION", null, new ForeignKeyVO[]{
                new ForeignKeyVO("ID", "TBCONNECTION", "ID"),
                new ForeignKeyVO("PRINTERID", "TBPRINTER", "ID"),
            });
            _exportTables["TBFPSCONNECTION"] = new ExportTableVO("TBFPSCONNECTION", null, new ForeignKeyVO[]{
                new ForeignKeyVO("ID", "TBCONNECTION", "ID"),
                new ForeignKeyVO("PRINTERID", "TBPRINTER", "ID"),
            });
            _exportTables["TBWAYCONNECTION"] = new ExportTableVO("TBWAYCONNECTION", null, new ForeignKeyVO[]{
                new ForeignKeyVO("ID", "TBCONNECTION", "ID")
            });
            // When UncompiledInstance is set, ExportConfig gives TBPARAMETERS rows whose TYPE is
            // 20 a new PARAMETERSXML value.
            _exportTables["TBPARAMETERS"] = new ExportTableVO(false, "TBPARAMETERS"
                                            , "ID"
                                            );
            _exportTables["TBDFEINSTANCE"] = new ExportTableVO("TBDFEINSTANCE", "ID");
            _exportTables["TBDFECONFIG"] = new ExportTableVO("TBDFECONFIG", "ID", new ForeignKeyVO[]{
                new ForeignKeyVO("DFEINSTANCEID", "TBDFEINSTANCE", "ID")
            });
            _exportTables["TBDESTCONSULTATION"] = new ExportTableVO("TBDESTCONSULTATION", "ID", new ForeignKeyVO[]{
                new ForeignKeyVO("JOBID", "TBNDDJOB", "ID"),
                new ForeignKeyVO("CONNECTIONID", "TBCONNECTION", "ID")
            });
            // The one configuration table whose key column is LICENSEID rather than ID.
            _exportTables["TBLICENSE"] = new ExportTableVO("TBLICENSE", "LICENSEID");
            _exportTables["TBAUTHORGANIZATION"] = new ExportTableVO("TBAUTHORGANIZATION", "ID");
            _exportTables["TBEVENTREASON"] = new ExportTableVO("TBEVENTREASON", "ID");
            _exportTables["TBEXPORTFILEFORMAT"] = new ExportTableVO("TBEXPORTFILEFORMAT", "ID");
            
            // RemoveTableToExport may drop these two tables from the map, depending on the source
            // and destination providers.
            _exportTables["TBPARLIMDOCS"] = new ExportTableVO("TBPARLIMDOCS");
            _exportTables["TBPARMANDB"] = new ExportTableVO("TBPARMANDB");


            //TABELAS DE LOG QUE DEVEM SER EXPORTADAS
            _exportTables["TBLOGDOCUMENT"] = new ExportTableVO("TBLOGDOCUMENT", "LOGDOCID", true, false, new ForeignKeyVO[]{
                new ForeignKeyVO("JOBID", "TBNDDJOB", "ID")
            });
            // These log tables carry their own key columns (LOGDOCID, PROCESSDATAID, PROCESSID)
            // and two extra boolean flags. ExportSendProcess and ExportLogs fill them in key
            // ranges instead of reading whole tables.
            _exportTables["TBPROCESSDATA"] = new ExportTableVO("TBPROCESSDATA", "PROCESSDATAID", true, false);
            // REGISTRYPROCESSID refers back to TBPROCESS. PROCESSDATAID points at TBPROCESSDATA's
            // own key column rather than at an ID column.
            _exportTables["TBPROCESS"] = new ExportTableVO("TBPROCESS", "PROCESSID", true, false, new ForeignKeyVO[]{
                new ForeignKeyVO("PROCESSDATAID", "TBPROCESSDATA", "PROCESSDATAID"),
                new ForeignKeyVO("JOBID", "TBNDDJOB", "ID"),
                new ForeignKeyVO("LOGDOCID", "TBLOGDOCUMENT", "LOGDOCID"),
                new ForeignKeyVO("PRINTERID", "TBPRINTER", "ID"),
                new ForeignKeyVO("CONNECTIONID", "TBCONNECTION", "ID"),
                new ForeignKeyVO("REGISTRYPROCESSID", "TBPROCESS", "PROCESSID")
            });
            // Status and message rows link to both a document and a process. Before writing,
            // ExportSendProcess rewrites the status PROCESSIDs, and ExportLogs rewrites PROCESSID
            // in both tables.
            _exportTables["TBLOGDOCUMENTSTATUS"] = new ExportTableVO(false, "TBLOGDOCUMENTSTATUS", "LOGDOCSTATUSID", false, new ForeignKeyVO[]{
                new ForeignKeyVO("LOGDOCID", "TBLOGDOCUMENT", "LOGDOCID", false),
                new ForeignKeyVO("PROCESSID", "TBPROCESS", "PROCESSID", false),
            });
            _exportTables["TBLOGDOCMESSAGE"] = new ExportTableVO(false, "TBLOGDOCMESSAGE", "MSGID", false, new ForeignKeyVO[]{
                new ForeignKeyVO("LOGDOCID", "TBLOGDOCUMENT", "LOGDOCID", false),
                new ForeignKeyVO("PROCESSID", "TBPROCESS", "PROCESSID", false),
            });
            //TABELAS PARA ENCONTRAR DADOS DE ENVIOS COM AUTORIZAÇÃO
            _processTablesToSelect = new Dictionary<string, DataTableToSelect>();
            // Each entry holds a batch size and three queries: the lowest and highest key to
            // export, the rows inside one key range, and a count of all matching rows.
            // string.Format fills {0} with the provider's parameter prefix, turning STARTDATE,
            // MINREG and MAXREG into named parameters. Documents qualify through a status of the
            // first kind list since STARTDATE. Documents with a status of the second list, or
            // whose job has a kind in the third list, are excluded. An explicit column list is
            // selected.
            _processTablesToSelect["TBLOGDOCUMENT"] = new DataTableToSelect(500000, @"select MIN(logdocid), MAX(logdocid) from tblogdocumentstatus
	              where kind in (0, 6, 27, 94, 90) and
		                datestatus >= {0}STARTDATE and
                        logdocid not in (select distinct logdocid from tblogdocumentstatus where kind in (1, 3, 7, 99)) and
                        logdocid not in (select logdocid from tblogdocument where jobid in (select id from tbnddjob where kind in (6, 9, 10, 11, 12)))",
        @"select LOGDOCID, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, EMISSIONDATE, ALLOWDELETE, HIDDEN, SERIE, DOCUMENTSTATUS, LASTINTERACTION, ERPCONTROL, DEST, LASTREJECTION, REJECTIONKIND, 
                         CORRECTIONSTATUS, TOTALVALUE, XPED, DESTNAME, NREC, FILENAME_NG, TRACKING_NG, TAXEDTOTALVALUE, TOTALVALUEDFE, ACCESSKEY, EMISSIONTYPE, MODEL, 
                         CNPJEMITSTR, CNPJEMITBASE, CNPJEMITORDEM, CNPJEMITDV from tblogdocument where logdocid in(
                      select distinct lds.logdocid from tblogdocumentstatus lds
	                  where lds.kind in (0, 6, 27, 94, 90) and
		                    lds.datestatus >= {0}STARTDATE and
                            lds.logdocid not in (select distinct logdocid from tblogdocumentstatus where kind in (1,3, 7, 99)) and
                            lds.logdocid not in (select logdocid from tblogdocument where jobid in (select id from tbnddjob where kind in (6, 9, 10, 11, 12)))
                  ) AND logdocid between {0}MINREG AND {0}MAXREG",
                  @"select count(*) from tblogdocument where logdocid in(
                      select distinct lds.logdocid from tblogdocumentstatus lds
	                  where lds.kind in (0, 6, 27, 94, 90) and
		                    lds.datestatus >= {0}STARTDATE and
                            lds.logdocid not in (select distinct logdocid from tblogdocumentstatus where kind in (1,3, 7, 99)) and
                            lds.logdocid not in (select logdocid from tblogdocument where jobid in (select id from tbnddjob where kind in (6, 9, 10, 11, 12)))
                  )");
            // TBPROCESSDATA uses a smaller batch of 20000 key values. Its rows are found through
            // the processes linked to kind 0 status rows, with the same exclusions as the document
            // query.
            _processTablesToSelect["TBPROCESSDATA"] = new DataTableToSelect(20000, @"select MIN(processdataid), MAX(processdataid) from tbprocess where processid in(
                      select distinct lds.processid from tblogdocumentstatus lds
	                  where lds.kind = 0 and
                            lds.datestatus >= {0}STARTDATE and
	                    lds.logdocid not in (select distinct logdocid from tblogdocumentstatus where kind in (1, 3, 7, 99)) and
                            lds.logdocid not in (select logdocid from tblogdocument where jobid in (select id from tbnddjob where kind in (6, 9, 10, 11, 12)))
                  )",
                  @"select * from tbprocessdata where processdataid in(
                      select distinct(processdataid) from tbprocess where processid in(
                          select distinct lds.processid from tblogdocumentstatus lds
	                      where lds.kind = 0 and
                                    lds.datestatus >= {0}STARTDATE and
	                        lds.logdocid not in (select distinct logdocid from tblogdocumentstatus where kind in (1, 3, 7, 99)) and
                                    lds.logdocid not in (select logdocid from tblogdocument where jobid in (select id from tbnddjob where kind in (6, 9, 10, 11, 12)))
                      )
                  ) AND processdataid between {0}MINREG AND {0}MAXREG",
                  @"select count(*) from tbprocessdata where processdataid in(
                      select distinct(processdataid) from tbprocess where processid in(
                          select distinct lds.processid from tblogdocumentstatus lds
	                      where lds.kind = 0 and
                                lds.datestatus >= {0}STARTDATE and
	                        lds.logdocid not in (select distinct logdocid from tblogdocumentstatus where kind in (1, 3, 7, 99)) and
                                lds.logdocid not in (select logdocid from tblogdocument where jobid in (select id from tbnddjob where kind in (6, 9, 10, 11, 12)))
                      )
                  )");
            // Processes are ranged by the PROCESSID taken from kind 0 status rows, so only
            // processes attached to those statuses are copied.
            _processTablesToSelect["TBPROCESS"] = new DataTableToSelect(500000, @"select MIN(processid), MAX(processid) from tblogdocumentstatus
	              where kind = 0 and
                        datestatus >= {0}STARTDATE and
	                logdocid not in (select distinct logdocid from tblogdocumentstatus where kind in (1, 3, 7, 99)) and
                        logdocid not in (select logdocid from tblogdocument where jobid in (select id from tbnddjob where kind in (6, 9, 10, 11, 12)))",
        @"select * from tbprocess where processid in(
                      select distinct lds.processid from tblogdocumentstatus lds
	                  where lds.kind = 0 and
                            lds.datestatus >= {0}STARTDATE and
	                    lds.logdocid not in (select distinct logdocid from tblogdocumentstatus where kind in (1, 3, 7, 99)) and
                            lds.logdocid not in (select logdocid from tblogdocument where jobid in (select id from tbnddjob where kind in (6, 9, 10, 11, 12)))
                  ) AND processid between {0}MINREG AND {0}MAXREG",
                  @"select count(*) from tbprocess where processid in(
                      select distinct lds.processid from tblogdocumentstatus lds
	                  where lds.kind = 0 and
                            lds.datestatus >= {0}STARTDATE and
	                    lds.logdocid not in (select distinct logdocid from tblogdocumentstatus where kind in (1, 3, 7, 99)) and
                            lds.logdocid not in (select logdocid from tblogdocument where jobid in (select id from tbnddjob where kind in (6, 9, 10, 11, 12)))
                  )");
            // Statuses are ranged by LOGDOCID, not by their own LOGDOCSTATUSID key, so every
            // status of one document falls inside the same batch. ExportSendProcess depends on
            // this when it copies PROCESSID between the statuses of a document.
            _processTablesToSelect["TBLOGDOCUMENTSTATUS"] = new DataTableToSelect(500000, @"select MIN(LOGDOCID), MAX(LOGDOCID)
                  from tblogdocumentstatus
	              where kind in (0, 6, 27, 94, 90) and
		                datestatus >= {0}STARTDATE and
                        logdocid not in (select distinct logdocid from tblogdocumentstatus where kind in (1, 3, 7, 99)) and
                        logdocid not in (select logdocid from tblogdocument where jobid in (select id from tbnddjob where kind in (6, 9, 10, 11, 12)))",
            @"select * from tblogdocumentstatus
	              where kind in (0, 6, 27, 94, 90) and
		                datestatus >= {0}STARTDATE and
                        logdocid not in (select distinct logdocid from tblogdocumentstatus where kind in (1, 3, 7, 99)) and
                        logdocid not in (select logdocid from tblogdocument where jobid in (select id from tbnddjob where kind in (6, 9, 10, 11, 12))) and
                        logdocid between {0}MINREG AND {0}MAXREG",
                 @"select count(*) from tblogdocumentstatus
	              where kind in (0, 6, 27, 94, 90) and
		                datestatus >= {0}STARTDATE and
                        logdocid not in (select distinct logdocid from tblogdocumentstatus where kind in (1, 3, 7, 99)) and
                        logdocid not in (select logdocid from tblogdocument where jobid in (select id from tbnddjob where kind in (6, 9, 10, 11, 12)))");
            //TABELAS PARA ENCONTRAR LOGS
            _logsTablesToSelect = new Dictionary<string, DataTableToSelect>();
            // In log mode, documents are chosen by DOCUMENTDATE rather than by status date. Rows
            // whose JOBID equals 6 are excluded, and a status of kind 0, 1, 3 or 7 is required.
            // The MIN/MAX query reads LOGDOCID from the status table, while the range filter sits
            // inside the innermost subquery.
            _logsTablesToSelect["TBLOGDOCUMENT"] = new DataTableToSelect(500000, @"select MIN(LOGDOCID), MAX(LOGDOCID)
                  from tblogdocumentstatus
                  where kind in (0,1,3,7) AND
	                    LOGDOCID in (select logdocid from tblogdocument ld where ld.jobid <> 6 and ld.documentdate >= {0}STARTDATE)",
              @"select LOGDOCID, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, EMISSIONDATE, ALLOWDELETE, HIDDEN, SERIE, DOCUMENTSTATUS, LASTINTERACTION, ERPCONTROL, DEST, LASTREJECTION, REJECTIONKIND, 
                         CORRECTIONSTATUS, TOTALVALUE, XPED, DESTNAME, NREC, FILENAME_NG, TRACKING_NG, TAXEDTOTALVALUE, TOTALVALUEDFE, ACCESSKEY, EMISSIONTYPE, MODEL, 
                         CNPJEMITSTR, CNPJEMITBASE, CNPJEMITORDEM, CNPJEMITDV from tblogdocument where logdocid in(
                      select distinct(logdocid)
                      from tblogdocumentstatus
                      where kind in (0,1,3,7) AND
	                        LOGDOCID in (select logdocid from tblogdocument ld where ld.jobid <> 6 and ld.documentdate >= {0}STARTDATE AND logdocid between {0}MINREG AND {0}MAXREG)
                  )",
                  @"select count(*) from tblogdocument where logdocid in(
                      select distinct(logdocid)
                      from tblogdocumentstatus
                      where kind in (0,1,3,7) AND
	                        LOGDOCID in (select logdocid from tblogdocument ld where ld.jobid <> 6 and ld.documentdate >= {0}STARTDATE)
                  )");
            // Status rows use the same document filter and are also ranged by LOGDOCID.
            _logsTablesToSelect["TBLOGDOCUMENTSTATUS"] = new DataTableToSelect(500000, @"select MIN(LOGDOCID), MAX(LOGDOCID)
                  from tblogdocumentstatus
	              where kind in (0,1,3,7) AND
	                    LOGDOCID in (select logdocid from tblogdocument ld where ld.jobid <> 6 and ld.documentdate >= {0}STARTDATE)",
                 @"select * from tblogdocumentstatus
	              where kind in (0,1,3,7) AND
	                    LOGDOCID in (select logdocid from tblogdocument ld where ld.jobid <> 6 and ld.documentdate >= {0}STARTDATE AND logdocid between {0}MINREG AND {0}MAXREG)",
                 @"select count(*) from tblogdocumentstatus
	              where kind in (0,1,3,7) AND
	                    LOGDOCID in (select logdocid from tblogdocument ld where ld.jobid <> 6 and ld.documentdate >= {0}STARTDATE)");
            // Messages are ranged by their own MSGID and limited to messages of the selected
            // documents.
            _logsTablesToSelect["TBLOGDOCMESSAGE"] = new DataTableToSelect(500000, @"select MIN(MSGID), MAX(MSGID) from tblogdocmessage where logdocid in(
                      select distinct(logdocid)
                      from tblogdocumentstatus
                      where kind in (0,1,3,7) AND
	                        LOGDOCID in (select logdocid from tblogdocument ld where ld.jobid <> 6 and ld.documentdate >= {0}STARTDATE)
                  )",
                  @"select * from tblogdocmessage where logdocid in(
                      select distinct(logdocid)
                      from tblogdocumentstatus
                      where kind in (0,1,3,7) AND
	                        LOGDOCID in (select logdocid from tblogdocument ld where ld.jobid <> 6 and ld.documentdate >= {0}STARTDATE)
                  ) AND MSGID between {0}MINREG AND {0}MAXREG", 
                  @"select count(*) from tblogdocmessage where logdocid in(
                      select distinct(logdocid)
                      from tblogdocumentstatus
                      where kind in (0,1,3,7) AND
	                        LOGDOCID in (select logdocid from tblogdocument ld where ld.jobid <> 6 and ld.documentdate >= {0}STARTDATE)
                  )");
        }

        /// <summary>
        /// Adds up the source rows that an export of the given type would copy. Configuration
        /// tables are counted whole, and the process or log tables add their SqlForCountTotal
        /// results filtered by the start date. Example: config tables of 10 and 5 rows plus log
        /// counts of 100 and 40 return 155.
        /// </summary>
        public int GetTotalRegistersToExport(ExportDatabaseConfigVO config)
        {
            int totalRegisters = 0;

            _log.Debug("Pesquisando o total de registros que serão exportados...");

            // The source provider: every count here is read from the current database, not from
            // the destination.
            IProvider dbProvider = DatabaseContext.Instance.Provider;
            //CONTANDO REGISTROS DE TABELAS DE CONFIG
            using (IDbConnection conn = dbProvider.CreateConnection())
            {
                // One connection and DAO serve all the configuration counts.
                IExportDatabaseConfigDAO exportDAO = (IExportDatabaseConfigDAO)dbProvider.GetDAO(DAOConst.ExportDatabaseConfigDAO, conn);

                foreach (var table in _exportTables.Values)
                {
                    // Only entries flagged IsConfigTable are counted here, and the table name goes
                    // into the SQL straight from the map.
                    if (table.IsConfigTable)
                    {
                        string sqlCount = "SELECT COUNT(*) FROM " + table.TableName;
                        totalRegisters = totalRegisters + exportDAO.GetCountFrom(sqlCount);
                    }
                }
            }

            //CONTANDO REGISTROS DE TABELAS DE ENVIO
            IDictionary<string, DataTableToSelect> tablesToCount = null;

            // Any other ExportType leaves tablesToCount null, so only the configuration rows are
            // counted.
            if (config.Type == ExportType.ConfigAndProcess) tablesToCount = _processTablesToSelect;
            else if (config.Type == ExportType.ConfigAndLogs) tablesToCount = _logsTablesToSelect;

            if (tablesToCount != null)
            {
                // The start date is midnight of the day that is Days days back. Run at 15:20 with
                // Days = 7, it becomes 00:00 seven days earlier; with Days = 0 it is midnight of
                // today.
                DateTime startdate = DateTime.Now.AddDays(config.Days * -1);
                startdate = new DateTime(startdate.Year, startdate.Month, startdate.Day);

                foreach (var table in tablesToCount.Values)
                {
                    // Each count query gets the provider's parameter prefix in place of {0} and a
                    // fresh STARTDATE parameter, and it runs on its own connection.
                    string sql = string.Format(table.SqlForCountTotal, dbProvider.DBParameterPrefix());
                    DataBaseParameters parameters = new DataBaseParameters(dbProvider);
                    parameters.Add("STARTDATE", startdate);

                    using (IDbConnection conn = dbProvider.CreateConnection())
                    {
                        IExportDatabaseConfigDAO exportDAO = (IExportDatabaseConfigDAO)dbProvider.GetDAO(DAOConst.ExportDatabaseConfigDAO, conn);
                        totalRegisters = totalRegisters + exportDAO.GetCountFrom(sql, parameters);
                    }
                }
            }

            _log.Debug(totalRegisters + " registros encontrados para exportação");

            return totalRegisters;
        }

        /// <summary>
        /// Replaces the destination's configuration with the source's. Constraints are dropped and
        /// data cleared on the destination. Each configuration table is then read whole from the
        /// source, adjusted according to the config flags and written in its own destination
        /// transaction, and constraints return after the loop. A failure while writing a table logs
        /// the error, restores constraints and rethrows, and tables already committed stay in
        /// place.
        /// </summary>
        public void ExportConfig(ExportDatabaseConfigVO config, IProgressBarObserver prgBar)
        {
            _log.Debug("Iniciando exportação das tabelas de configuração...");

            IProvider dbProvider = DatabaseContext.Instance.Provider;

            // Constraints are dropped first so that rows can be cleared and inserted without the
            // destination checking the references between tables, whatever order the dictionary
            // yields them in.
            RemoveConstraints(config);
            // RemoveData calls ClearData for every table in the map, including the log tables, not
            // only the ones flagged IsConfigTable.
            RemoveData(config);

            foreach (var table in _exportTables.Values)
            {
                if (table.IsConfigTable)
                {
                    _log.Debug("Verificando tabela " + table.TableName);

                    // Resets to the source provider on each pass, because the previous pass
                    // switched dbProvider to the destination before writing. Without this, the
                    // second table onward would be read from the destination.
                    dbProvider = DatabaseContext.Instance.Provider;
                    using (IDbConnection conn = dbProvider.CreateConnection())
                    {
                        IExportDatabaseConfigDAO exportDAO = (IExportDatabaseConfigDAO)dbProvider.GetDAO(DAOConst.ExportDatabaseConfigDAO, conn);
                        // ReadData fills table.Ds from the source, and every step below works on
                        // table.Ds.Tables[0].
                        exportDAO.ReadData(table);
                    }

                    // When ConvertJob is set, link components get their OUTPUTID remapped through
                    // a DAO on the source provider, which dbProvider still is at this point.
                    if ("TBNDDLINKCOMPONENT".Equals(table.TableName) && config.ConvertJob)
                    {
                        using (IDbConnection conn = dbProvider.CreateConnection())
                        {
                            IExportDatabaseConfigDAO exportDAO = (IExportDatabaseConfigDAO)dbProvider.GetDAO(DAOConst.ExportDatabaseConfigDAO, conn);

                            foreach(DataRow torrelioLinkRow in table.Ds.Tables[0].Rows){
                                ConvertJobSefaz(torrelioLinkRow, exportDAO);
                            }
                        }
                    }
                    // Job rows may be converted and renamed in the same pass. Both change only the
                    // in-memory rows, and the DAO lookups made while converting read from the
                    // source.
                    if ("TBNDDJOB".Equals(table.TableName))
                    {
                        if (config.ConvertJob)
                        {
                            using (IDbConnection conn = dbProvider.CreateConnection())
                            {
                                IExportDatabaseConfigDAO exportDAO = (IExportDatabaseConfigDAO)dbProvider.GetDAO(DAOConst.ExportDatabaseConfigDAO, conn);

                                // ConvertSVC runs before ConvertJobEntry, so the AmbientKind text
                                // replacement works on ENTRYXML as XDocument has reserialized it.
                                foreach(DataRow nddjobRow in table.Ds.Tables[0].Rows){
                                    ConvertSVC(nddjobRow ,exportDAO);
                                    ConvertJobEntry(nddjobRow);
                                }
                            }
                        }
                        // Renaming runs when either flag is set. RenameJob then checks each flag
                        // itself to decide which columns change.
                        if (config.ReplaceJobName || config.ReplaceJobKey)
                        {
                            foreach (DataRow row in table.Ds.Tables[0].Rows)
                            {
                                RenameJob(row, config);
                            }
                        }
                    }
                    // With ReplaceColdOutput set, connection names are rewritten only for rows the
                    // DAO reports as cold connections.
                    if("TBCONNECTION".Equals(table.TableName)){
                        if(config.ReplaceColdOutput){
                            using (IDbConnection conn = dbProvider.CreateConnection())
                            {
                                IExportDatabaseConfigDAO exportDAO = (IExportDatabaseConfigDAO)dbProvider.GetDAO(DAOConst.ExportDatabaseConfigDAO, conn);

                                foreach(DataRow connectionRow in table.Ds.Tables[0].Rows){
                                    RenameColdName(connectionRow, config, exportDAO);
                                }
                            }
                        }
                    }
                    // These two calls run for every cold connection row, and each one checks its
                    // own config flags inside.
                    if ("TBCOLDCONNECTION".Equals(table.TableName))
                    {
                        foreach (DataRow row in table.Ds.Tables[0].Rows)
                        {
                            RenameColdTables(row, config);
                            UncompileColdConnection(row, config);
                        }
                    }
                    // This block and the following instance blocks reset registration fields only
                    // when UncompiledInstance is set.
                    if ("TBINSTANCE".Equals(table.TableName) && config.UncompiledInstance)
                    {
                        foreach (DataRow row in table.Ds.Tables[0].Rows)
                        {
                            UncompileInstance(row, config);
                        }
                    }
                    if ("TBENTRYINSTANCE".Equals(table.TableName) && config.UncompiledInstance)
                    {
                        foreach (DataRow row in table.Ds.Tables[0].Rows)
                        {
                            UncompileEntryInstance(row, config);
                        }
                    }
                    if ("TBCOLDINSTANCE".Equals(table.TableName) && config.UncompiledInstance)
                    {
                        foreach (DataRow row in table.Ds.Tables[0].Rows)
                        {
                            UncompileColdInstance(row, config);
                        }
                    }
                    if ("TBCOLDFILEGENERATORINSTANCE".Equals(table.TableName) && config.UncompiledInstance)
                    {
                        foreach (DataRow row in table.Ds.Tables[0].Rows)
                        {
                            UncompileColdFileGeneratorInstance(row, config);
                        }
                    }
                    if ("TBDFEINSTANCE".Equals(table.TableName) && config.UncompiledInstance)
                    {
                        foreach (DataRow row in table.Ds.Tables[0].Rows)
                        {
                            UncompileDfeInstance(row, config);
                        }
                    }
                    if ("TBPARAMETERS".Equals(table.TableName) && config.UncompiledInstance)
                    {
                        foreach (DataRow row in table.Ds.Tables[0].Rows)
                        {
                            if (Convert.ToInt16(row["TYPE"]) == 20)//TYPE == 20 (Security Token)
                            {
                                // A new random Guid string replaces PARAMETERSXML, so the
                                // destination does not receive the source's value for these rows.
                                row["PARAMETERSXML"] = Guid.NewGuid().ToString();
                            }
                        }
                    }

                    // An empty source table skips the destination transaction entirely, because
                    // RemoveData has already emptied it on the destination.
                    if(table.Ds.Tables[0].Rows.Count > 0){
                        int totalRowsForConfigTable = table.Ds.Tables[0].Rows.Count;
                        _log.DebugFormat("Iniciando inserção de {0} registros da tabela {1} na base de destino...", totalRowsForConfigTable, table.TableName);

                        // GetProvider builds a new destination provider on each call, so each
                        // table is written with its own provider and connection.
                        dbProvider = GetProvider(config);

                        using (IDbConnection conn = dbProvider.CreateConnection())
                        {
                            // The connection is opened explicitly because a transaction is begun
                            // on it straight away.
                            dbProvider.OpenConnection(conn);
                            IDbTransaction ts = dbProvider.BeginTransaction(conn);
                            try
                            {
                                IExportDatabaseConfigDAO exportDAO = (IExportDatabaseConfigDAO)dbProvider.GetDAO(DAOConst.ExportDatabaseConfigDAO, conn, ts);
                                exportDAO.DBProvider = dbProvider;

                                // The identity calls bracket the write only for AutoIncrementPK
                                // tables that have a key column, and they run in the same
                                // transaction as the inserts.
                                if(table.AutoIncrementPK && table.PrimaryKeyColumn != null)
                                {
                                    exportDAO.RemoveIdentityInsert(table);
                                }

                                // The table is passed with the full map, and the progress observer
                                // is handed on to the DAO.
                                exportDAO.SimpleWriteData(table, _exportTables, prgBar);

                                if(table.AutoIncrementPK && table.PrimaryKeyColumn != null)
                                {
                                    exportDAO.InsertIdentityInsert(table);
                                }

                                //Remove sequências existentes e cria nova com valor atual
                                if(table.IsSequence)
                                {
                                    exportDAO.RemoveSequence(table);
                                    exportDAO.InsertSequence(table);
                                }

                                // Commits per table, so a failure in a later table does not undo
                                // tables already written.
                                dbProvider.CommitTransaction(ts);
                            }
                            catch (Exception e)
                            {
                                _log.ErrorFormat(
                                    "Erro ao tentar inserir registros na tabela {0} - Detalhes: {1}"
                                    , table.TableName
                                    , HelperXml.FormatExceptionMsg(e)
                                );

                                // Constraints are put back before rethrowing, so a failed export
                                // leaves the destination with some tables filled and its
                                // constraints restored.
                                AddConstraints(config);
                                throw e;
                            }
                        }
                        _log.DebugFormat("Inserção de {0} registros da tabela {1} finalizada", totalRowsForConfigTable, table.TableName);

                    } else {
                        _log.DebugFormat("Tabela {0} estava vazia na base de origem...", table.TableName);
                    }

                }
            }

            // Constraints are re-added only after every configuration table has been written
            // without an exception.
            AddConstraints(config);
            _log.Debug("Exportação das tabelas de configuração finalizada");
        }

        /// <summary>
        /// Copies the send-process log tables for the last config.Days days. For each entry in
        /// _processTablesToSelect, it finds the key range to export and splits it into batches of
        /// MaxRegistersInSelect key values. Each batch is read and written in its own destination
        /// transaction. Unlike ExportConfig, this method does not clear destination data first.
        /// </summary>
        public void ExportSendProcess(ExportDatabaseConfigVO config, IProgressBarObserver prgBar)
        {
            _log.Debug("Iniciando exportação das tabelas para processos de envio autorizados...");
            // Same start date as in GetTotalRegistersToExport: midnight of the day Days days back.
            DateTime startdate = DateTime.Now.AddDays(config.Days * -1);
            startdate = new DateTime(startdate.Year, startdate.Month, startdate.Day);

            // Constraints stay dropped across all tables and batches, and they are restored at the
            // end or after a failed write.
            RemoveConstraints(config);

            IProvider dbProvider = DatabaseContext.Instance.Provider;
            // Reads use the source provider and writes use dbProviderDest, which is built once for
            // the whole run.
            IProvider dbProviderDest = GetProvider(config);

            foreach(string key in _processTablesToSelect.Keys)
            {
                _log.Debug("Verificando tabela " + key);
                var table = _processTablesToSelect[key];

                //primeiro PESQUISA O MENOR E O MAIOR REGISTRO QUE SERÁ EXPORTADO NESTA TABELA
                DataBaseParameters parameters = new DataBaseParameters(dbProvider);
                parameters.Add("STARTDATE", startdate);

                long minReg = 0;
                long maxReg = 0;
                using (IDbConnection conn = dbProvider.CreateConnection())
                {
                    IExportDatabaseConfigDAO exportDAO = (IExportDatabaseConfigDAO)dbProvider.GetDAO(DAOConst.ExportDatabaseConfigDAO, conn);
                    string sql = string.Format(table.SqlForMaxAndMin, dbProvider.DBParameterPrefix());
                    // The DAO fills minReg and maxReg through out parameters. A value of -1 in
                    // either one means nothing to export, and the table is skipped without a log
                    // line.
                    exportDAO.GetMinAndMaxRegisters(sql, parameters, out minReg, out maxReg);
                }

                if (minReg != -1 && maxReg != -1)
                {
                    _log.DebugFormat("Tabela {0}: primeiro registro para exportar: {1} - último registro para exportar: {2}", key, minReg, maxReg);
                    // Keys are inclusive at both ends, so a range from 7 to 7 counts as one value.
                    int totalRegs = (int)(maxReg - minReg) + 1;
                    // Batching example: minReg 1000 and maxReg 1250999 give totalRegs 1250000.
                    // With 500000 per batch, the integer division gives 2, and the remainder
                    // raises it to 3 batches: 1000 to 500999, 501000 to 1000999 and 1001000 to
                    // 1250999. The count is of key values, so a batch over gaps in the keys
                    // returns fewer rows.
                    int totalSelects = totalRegs / table.MaxRegistersInSelect;
                    // Rounds up when the division leaves a remainder, so the last partial range
                    // gets its own batch.
                    if ((totalRegs / (double)table.MaxRegistersInSelect) > totalSelects) totalSelects++;

                    // nextMinReg advances by exactly one batch size after each pass, whether or
                    // not any rows were found.
                    long nextMinReg = minReg;
                    for (int i = 1; i <= totalSelects; i++)
                    {
                        //busca de acordo com intervalo de LOGDOCID
                        long maxRegForSelect = (i == totalSelects) ? maxReg : (nextMinReg + table.MaxRegistersInSelect) - 1;
                        string sql = string.Format(table.SqlForRange, dbProvider.DBParameterPrefix());

                        // Each batch gets a fresh parameter set holding STARTDATE plus its MINREG
                        // and MAXREG bounds. The last batch ends at maxReg rather than after a
                        // full batch size.
                        parameters = new DataBaseParameters(dbProvider);
                        parameters.Add("STARTDATE", startdate);
                        parameters.Add("MINREG", nextMinReg);
                        parameters.Add("MAXREG", maxRegForSelect);

                        _log.DebugFormat("Pesquisando do registro {0} ao {1} da tabela {2}", nextMinReg, maxRegForSelect, key);

                        using (IDbConnection conn = dbProvider.CreateConnection())
                        {
                            IExportDatabaseConfigDAO exportDAO = (IExportDatabaseConfigDAO)dbProvider.GetDAO(DAOConst.ExportDatabaseConfigDAO, conn);
                            // ReadData loads the batch into the ExportTableVO of the same name in
                            // _exportTables, and that ExportTableVO is what gets written below.
                            exportDAO.ReadData(_exportTables[key], sql, parameters);
                        }

                        // A range with no matching rows is skipped, and the loop still moves on to
                        // the next range.
                        if (_exportTables[key].Ds.Tables[0].Rows.Count > 0)
                        {
                            int totalRegsInSelect = _exportTables[key].Ds.Tables[0].Rows.Count;
                            _log.DebugFormat("{0} registros encontrados na tabela {1} na base de origem. Iniciando inserção na base de destino...", totalRegsInSelect, key);

                            if(key == "TBLOGDOCUMENTSTATUS"){
                                //Na tabela TBLOGDOCUMENTSTATUS é necessário preencher o processid de todos os status do log porque sem isso não vai poder ser importado
                                //os status não são buscados de acordo com as pk's das tabelas de processo, são buscados conforme a data
                                IDictionary<long, long> logProcessId = new Dictionary<long, long>(); //LOGDOCID, PROCESSID
                                //antes de tudo preenche a relação do logdocid com processid
                                foreach(DataRow row in _exportTables[key].Ds.Tables[0].Rows){
                                    // The first pass maps each document to the PROCESSID of its
                                    // kind 0 status. If a document has several kind 0 statuses in
                                    // the batch, the last one read wins.
                                    if(Convert.ToInt32(row["KIND"]) == 0) logProcessId[Convert.ToInt64(row["LOGDOCID"])] = Convert.ToInt64(row["PROCESSID"]);
                                }

                                foreach(DataRow row in _exportTables[key].Ds.Tables[0].Rows){
                                    if(Convert.ToInt32(row["KIND"]) != 0)
                                    {
                                        // The second pass copies that PROCESSID onto the
                                        // document's other statuses. Example: rows (LOGDOCID 5,
                                        // KIND 0, PROCESSID 40) and (LOGDOCID 5, KIND 6, PROCESSID
                                        // 12) leave the second row with PROCESSID 40. Statuses of
                                        // a document with no kind 0 row in the batch keep their
                                        // value.
                                        if(logProcessId.ContainsKey(Convert.ToInt64(row["LOGDOCID"]))) row["PROCESSID"] = logProcessId[Convert.ToInt64(row["LOGDOCID"])];
                                    }
                                }
                                // The map belongs to one batch and is discarded before the write.
                                logProcessId.Clear();
                                logProcessId = null;
                            }

                            // Each batch is written through a new destination connection and
                            // transaction.
                            using (IDbConnection conn = dbProviderDest.CreateConnection())
                            {
                                dbProviderDest.OpenConnection(conn);
                                IDbTransaction ts = dbProviderDest.BeginTransaction(conn);
                                try
                                {
                                    IExportDatabaseConfigDAO exportDAO = (IExportDatabaseConfigDAO)dbProviderDest.GetDAO(DAOConst.ExportDatabaseConfigDAO, conn, ts);
                                    exportDAO.DBProvider = dbProviderDest;

                                    // Same identity bracketing as in ExportConfig, repeated for
                                    // every batch of the table.
                                    if(_exportTables[key].AutoIncrementPK && _exportTables[key].PrimaryKeyColumn != null)
                                    {
                                        exportDAO.RemoveIdentityInsert(_exportTables[key]);
                                    }

                                    exportDAO.SimpleWriteData(_exportTables[key], _exportTables, prgBar);

                                    if(_exportTables[key].AutoIncrementPK && _exportTables[key].PrimaryKeyColumn != null)
                                    {
                                        exportDAO.InsertIdentityInsert(_exportTables[key]);
                                    }

                                    // Each batch commits on its own, so batches written before a
                                    // failure stay in the destination.
                                    dbProviderDest.CommitTransaction(ts);
                                }
                                catch (Exception e)
                                {
                                    _log.ErrorFormat(
                                        "Erro ao tentar inserir registros na tabela {0} - Detalhes: {1}"
                                        , key
                                        , HelperXml.FormatExceptionMsg(e)
                                    );
                                    // On failure, constraints are restored before rethrowing,
                                    // which ends the whole run.
                                    AddConstraints(config);
                                    throw e;
                                }
                            }

                            // A full garbage collection is forced after every written batch,
                            // before the next range is read.
                            GC.Collect();
                            _log.DebugFormat("Inserção de {0} registros da tabela {1} finalizada", totalRegsInSelect, key);
                        }

                        nextMinReg = nextMinReg + table.MaxRegistersInSelect;
                    }
                }
            }

            // Reached only when no exception left the loop, because failed writes already restored
            // the constraints in their catch.
            AddConstraints(config);
        }

        /// <summary>
        /// Copies document logs for the last config.Days days. Processes are not exported in this
        /// mode, so it first writes one placeholder TBPROCESS row to the destination. It then
        /// batches each table of _logsTablesToSelect the same way as ExportSendProcess and sets
        /// every status and message PROCESSID to one fixed value. Constraints are dropped for the
        /// run and restored at the end or after a failed batch.
        /// </summary>
        public void ExportLogs(ExportDatabaseConfigVO config, IProgressBarObserver prgBar)
        {
            _log.Debug("Iniciando exportação das tabelas para informações de log...");
            DateTime startdate = DateTime.Now.AddDays(config.Days * -1);
            startdate = new DateTime(startdate.Year, startdate.Month, startdate.Day);

            RemoveConstraints(config);

            IProvider dbProvider = DatabaseContext.Instance.Provider;
            IProvider dbProviderDest = GetProvider(config);

            //Chama método para obter qualquer conexão disponível
            IOutputConnectionService outputService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
            // The placeholder needs a real output connection. NFe connections are tried first, and
            // CTe connections only if there are none. If both come back empty, reading Rows[0]
            // below throws before the placeholder is written.
            DataSet dsFilteredConnection = outputService.FindAllNfeConnections();
            if (dsFilteredConnection.Tables[0].Rows.Count == 0)
                dsFilteredConnection = outputService.FindAllCteConnections();
            
            //E constroi a tabela de processo que não existe e utilizará uma conexão de saída válida de NFe ou de CTe
            DataTable tableForProcess = new DataTable();
            // The in-memory table has only these five columns, so only these fields of the
            // placeholder row are supplied.
            tableForProcess.Columns.Add(new DataColumn("PROCESSID", typeof(System.Int64)));
            tableForProcess.Columns.Add(new DataColumn("PROCESSSTATUS", typeof(System.Int32)));
            tableForProcess.Columns.Add(new DataColumn("STARTDATE", typeof(System.DateTime)));
            tableForProcess.Columns.Add(new DataColumn("KIND", typeof(System.Int16)));
            tableForProcess.Columns.Add(new DataColumn("CONNECTIONID", typeof(System.Int64)));
            // The shared TBPROCESS entry's DataSet is replaced by this one-row set, and any rows
            // left there by an earlier call are dropped from memory.
            _exportTables["TBPROCESS"].Ds = new DataSet();
            _exportTables["TBPROCESS"].Ds.Tables.Add(tableForProcess);
            // Placeholder values in column order: PROCESSID -1, PROCESSSTATUS 1, the current time,
            // the kind from ProcessorEnum.Empty, and the ID of the first connection found.
            _exportTables["TBPROCESS"].Ds.Tables[0].Rows.Add(new object[]{
                -1,
                1,
                DateTime.Now,
                ProcessorEnum.Empty.GetHashCode(),
                Convert.ToInt64(dsFilteredConnection.Tables[0].Rows[0]["ID"])
            });

            // Written in its own transaction with WriteData rather than SimpleWriteData, without
            // identity calls or a catch, before any log table is read.
            using (IDbConnection conn = dbProviderDest.CreateConnection())
            {
                dbProviderDest.OpenConnection(conn);
                IDbTransaction ts = dbProviderDest.BeginTransaction(conn);
                IExportDatabaseConfigDAO exportDAO = (IExportDatabaseConfigDAO)dbProviderDest.GetDAO(DAOConst.ExportDatabaseConfigDAO, conn, ts);
                exportDAO.DBProvider = dbProviderDest;

                exportDAO.WriteData(_exportTables["TBPROCESS"], _exportTables);

                dbProviderDest.CommitTransaction(ts);
            }

            // Same range batching as in ExportSendProcess, where the example shows how the batches
            // are cut.
            foreach(string key in _logsTablesToSelect.Keys)
            {
                _log.Debug("Verificando tabela " + key);
                var table = _logsTablesToSelect[key];

                //primeiro PESQUISA O MENOR E O MAIOR REGISTRO QUE SERÁ EXPORTADO NESTA TABELA
                DataBaseParameters parameters = new DataBaseParameters(dbProvider);
                parameters.Add("STARTDATE", startdate);

                long minReg = 0;
                long maxReg = 0;
                using (IDbConnection conn = dbProvider.CreateConnection())
                {
                    IExportDatabaseConfigDAO exportDAO = (IExportDatabaseConfigDAO)dbProvider.GetDAO(DAOConst.ExportDatabaseConfigDAO, conn);
                    string sql = string.Format(table.SqlForMaxAndMin, dbProvider.DBParameterPrefix());
                    exportDAO.GetMinAndMaxRegisters(sql, parameters, out minReg, out maxReg);
                }

                // Either bound at -1 sends the table to the else branch, which logs that there was
                // nothing to export.
                if (minReg != -1 && maxReg != -1)
                {
                    _log.DebugFormat("Tabela {0}: primeiro registro para exportar: {1} - último registro para exportar: {2}", key, minReg, maxReg);
                    // Inclusive key count, which the division below turns into a batch count
                    // rounded up.
                    int totalRegs = (int)(maxReg - minReg) + 1;
                    int totalSelects = totalRegs / table.MaxRegistersInSelect;
                    if ((totalRegs / (double)table.MaxRegistersInSelect) > totalSelects) totalSelects++;

                    long nextMinReg = minReg;
                    for (int i = 1; i <= totalSelects; i++)
                    {
                        //busca de acordo com intervalo de LOGDOCID
                        long maxRegForSelect = (i == totalSelects) ? maxReg : (nextMinReg + table.MaxRegistersInSelect) - 1;
                        string sql = string.Format(table.SqlForRange, dbProvider.DBParameterPrefix());

                        parameters = new DataBaseParameters(dbProvider);
                        parameters.Add("STARTDATE", startdate);
                        parameters.Add("MINREG", nextMinReg);
                        parameters.Add("MAXREG", maxRegForSelect);

                        _log.DebugFormat("Pesquisando do registro {0} ao {1} da tabela {2}", nextMinReg, maxRegForSelect, key);

                        using (IDbConnection conn = dbProvider.CreateConnection())
                        {
                            IExportDatabaseConfigDAO exportDAO = (IExportDatabaseConfigDAO)dbProvider.GetDAO(DAOConst.ExportDatabaseConfigDAO, conn);
                            // ReadData loads the batch into the ExportTableVO of the same name,
                            // which the write below takes its rows from.
                            exportDAO.ReadData(_exportTables[key], sql, parameters);
                        }

                        if (_exportTables[key].Ds.Tables[0].Rows.Count > 0)
                        {
                            int totalRegsInSelect = _exportTables[key].Ds.Tables[0].Rows.Count;
                            _log.DebugFormat("{0} registros encontrados na tabela {1} na base de origem. Iniciando inserção na base de destino...", totalRegsInSelect, key);

                            if(key == "TBLOGDOCUMENTSTATUS"  || key == "TBLOGDOCMESSAGE" ){
                                //Na tabela TBLOGDOCUMENTSTATUS é necessário preencher o processid de todos os status do log porque sem isso não vai poder ser importado
                                //E NA TABELA TBLOGDOCMESSAGE o processid das mensagens de log não corresponde a nenhum processo existente por isso deixa -1
                                int idxProcessId = _exportTables[key].Ds.Tables[0].Columns.IndexOf("PROCESSID");
                                // Every status and message row gets InitField.iNumberOpt as
                                // PROCESSID, with the column index looked up once per batch,
                                // because the real processes are not copied in this mode.
                                foreach(DataRow row in _exportTables[key].Ds.Tables[0].Rows) row[idxProcessId] = InitField.iNumberOpt;
                            }

                            // Each batch of each log table commits in its own destination
                            // transaction.
                            using (IDbConnection conn = dbProviderDest.CreateConnection())
                            {
                                dbProviderDest.OpenConnection(conn);
                                IDbTransaction ts = dbProviderDest.BeginTransaction(conn);
                                try
                                {
                                    IExportDatabaseConfigDAO exportDAO = (IExportDatabaseConfigDAO)dbProviderDest.GetDAO(DAOConst.ExportDatabaseConfigDAO, conn, ts);
                                    exportDAO.DBProvider = dbProviderDest;

                                    if(_exportTables[key].AutoIncrementPK && _exportTables[key].PrimaryKeyColumn != null)
                                    {
                                        exportDAO.RemoveIdentityInsert(_exportTables[key]);
                                    }

                                    exportDAO.SimpleWriteData(_exportTables[key], _exportTables, prgBar);

                                    if(_exportTables[key].AutoIncrementPK && _exportTables[key].PrimaryKeyColumn != null)
                                    {
                                        exportDAO.InsertIdentityInsert(_exportTables[key]);
                                    }

                                    dbProviderDest.CommitTransaction(ts);
                                }
                                catch (Exception e)
                                {
                                    _log.ErrorFormat(
                                        "Erro ao tentar inserir registros na tabela {0} - Detalhes: {1}"
                                        , key
                                        , HelperXml.FormatExceptionMsg(e)
                                    );
                                    AddConstraints(config);
                                    throw e;
                                }
                            }

                            // Forced collection after each written batch, as in ExportSendProcess.
                            GC.Collect();
                            _log.DebugFormat("Inserção de {0} registros da tabela {1} finalizada", totalRegsInSelect, key);
                        }

                        // Advances by a full batch size even after an empty range.
                        nextMinReg = nextMinReg + table.MaxRegistersInSelect;
                    }
                }
                else
                {
                    // Reached when the DAO reports -1 for either bound.
                    _log.DebugFormat("Não foram encontrados registros para exportar na tabela {0}", key);
                }
            }

            _log.Debug("Exportação das tabelas para informações de log finalizada");

            // Constraints are restored after the completion log line, and only when no exception
            // left the loop.
            AddConstraints(config);
        }

        /// <summary>
        /// Narrows _exportTables for the chosen providers. It must run before the export and count
        /// calls to affect them, since the map is shared and entries are never re-added. TBPARMANDB
        /// is removed when either side is SQL Server, and TBPARLIMDOCS is removed when the two
        /// providers differ.
        /// </summary>
        public void RemoveTableToExport(ExportDatabaseConfigVO config)
        {
            // Checks both DestProvider and Provider of DestDBConnection; either one being
            // SQLServer is enough.
            if (config.DestDBConnection.DestProvider == DBProviders.SQLServer ||
                config.DestDBConnection.Provider == DBProviders.SQLServer)
                _exportTables.Remove("TBPARMANDB");

            // Uses Equals, so any mismatch between the two provider values removes TBPARLIMDOCS.
            // Removing an already missing key just returns false.
            if(!config.DestDBConnection.DestProvider.Equals(config.DestDBConnection.Provider))
                _exportTables.Remove("TBPARLIMDOCS");
        }

        /// <summary>
        /// Get the right database provider
        /// </summary>
        /// <returns></returns>
        private IProvider GetProvider(ExportDatabaseConfigVO config)
        {
            IProvider dbProvider = null;

            // A new provider instance is built for the destination on every call, and its
            // StringConnection is set from the config.
            DataBaseProvider newProvider = (DataBaseProvider)DatabaseContext.Instance.GetNewProvider(config.DestDBConnection.DestProvider);
            // When no provider exists for DestProvider, the shared source provider is returned
            // unchanged with its own connection string, so reads and writes then target the same
            // database.
            if (newProvider == null)
            {
                dbProvider = DatabaseContext.Instance.Provider;
            }
            else
            {
                newProvider.StringConnection = config.DestDBConnection.ConnectionString;
                dbProvider = (IProvider)newProvider;
            }

            return dbProvider;
        }

        /// <summary>
        /// Re-creates the constraints of every table in the map on the destination within one
        /// transaction. A failure on any table logs the error and rethrows without committing.
        /// </summary>
        private void AddConstraints(ExportDatabaseConfigVO config)
        {
            IProvider dbProvider = GetProvider(config);

            using (IDbConnection conn = dbProvider.CreateConnection())
            {
                dbProvider.OpenConnection(conn);
                IDbTransaction ts = dbProvider.BeginTransaction(conn);
                IExportDatabaseConfigDAO exportDAO = (IExportDatabaseConfigDAO)dbProvider.GetExternalDAO(DAOConst.ExportDatabaseConfigDAO, conn, ts, dbProvider);
                foreach (var table in _exportTables.Values)
                {
                    _log.Debug("Inserindo as constraints da tabela " + table.TableName);
                    try
                    {
                        exportDAO.InsertConstraints(table);
                    }
                    catch (Exception e)
                    {
                        _log.ErrorFormat(
                            "Erro ao tentar inserir as constraints na tabela {0} - Detalhes: {1}"
                            , table.TableName
                            , HelperXml.FormatExceptionMsg(e)
                        );

                        throw e;
                    }
                }
                // The commit happens only after every table's constraints were inserted.
                dbProvider.CommitTransaction(ts);
            }

        }

        /// <summary>
        /// Drops the constraints of every table in the map on the destination inside one
        /// transaction, which is committed after the last table.
        /// </summary>
        private void RemoveConstraints(ExportDatabaseConfigVO config)
        {
            IProvider dbProvider = GetProvider(config);

            using (IDbConnection conn = dbProvider.CreateConnection())
            {
                dbProvider.OpenConnection(conn);
                IDbTransaction ts = dbProvider.BeginTransaction(conn);
                IExportDatabaseConfigDAO exportDAO = (IExportDatabaseConfigDAO)dbProvider.GetExternalDAO(DAOConst.ExportDatabaseConfigDAO, conn, ts, dbProvider);
                foreach (var table in _exportTables.Values)
                {
                    _log.Debug("Removendo as constraints da tabela " + table.TableName);

                    try
                    {
                        exportDAO.RemoveConstraints(table);
                    }
                    catch (Exception e)
                    {
                        _log.ErrorFormat(
                            "Erro ao tentar remover as constraints  na tabela {0} - Detalhes: {1}"
                            , table.TableName
                            , HelperXml.FormatExceptionMsg(e)
                        );
                        // On failure, AddConstraints runs through its own connection and
                        // transaction before the exception is rethrown. The removals made so far
                        // in this transaction are never committed.
                        AddConstraints(config);
                        throw e;
                    }
                }

                dbProvider.CommitTransaction(ts);
            }
                
        }
    
        /// <summary>
        /// Empties every table in the map on the destination, each with its own provider,
        /// connection and transaction, so tables cleared before a failure stay empty.
        /// </summary>
        private void RemoveData(ExportDatabaseConfigVO config){
            foreach (var table in _exportTables.Values)
            {
                IProvider dbProvider = GetProvider(config);
                _log.Debug("Removendo os dados da tabela " + table.TableName);

                using (IDbConnection conn = dbProvider.CreateConnection())
                {
                    dbProvider.OpenConnection(conn);
                    IDbTransaction ts = dbProvider.BeginTransaction(conn);
                    IExportDatabaseConfigDAO exportDAO = (IExportDatabaseConfigDAO)dbProvider.GetExternalDAO(DAOConst.ExportDatabaseConfigDAO, conn, ts, dbProvider);
                    try
                    {
                        // ClearData and the commit share the try block, so a failing clear leaves
                        // this table's transaction uncommitted.
                        exportDAO.ClearData(table);
                        dbProvider.CommitTransaction(ts);
                    }
                    catch (Exception e)
                    {
                        _log.ErrorFormat(
                                "Erro ao tentar remover as constraints  na tabela {0} - Detalhes: {1}"
                                , table.TableName
                                , HelperXml.FormatExceptionMsg(e)
                        );
                        // A failed clear re-adds the constraints and rethrows, which stops
                        // ExportConfig before any table is read.
                        AddConstraints(config);
                        throw e;
                    }
                }
            }
        }

        /// <summary>
        /// Looks up, through the source DAO, the connection that matches this link component's ID
        /// and stores it in OUTPUTID. When the DAO returns null, the row keeps its OUTPUTID.
        /// </summary>
        private void ConvertJobSefaz(DataRow row, IExportDatabaseConfigDAO dao){

            String connectionId = row["ID"].ToString();
            String outputId = dao.getMatchingConnection(connectionId);
  

            if(outputId != null){
                row["OUTPUTID"] = outputId;
            }
        }

        /// <summary>
        /// A plain text replace of the exact string &lt;AmbientKind&gt;2&lt;/AmbientKind&gt; with
        /// value 1. An element written with spaces, attributes or a prefix is not changed, and an
        /// empty or DBNull ENTRYXML is left alone.
        /// </summary>
        private void ConvertJobEntry(DataRow row){
            String entryxml = row["ENTRYXML"].ToString();

            if(!String.IsNullOrEmpty(entryxml)){
                row["ENTRYXML"] = entryxml.Replace("<AmbientKind>2</AmbientKind>", "<AmbientKind>1</AmbientKind>");
            }
        }

        /// <summary>
        /// Remaps a job's SVC connection ids through the DAO's getMatchingSVCConnection: the two
        /// ids inside ENTRYXML and the SVCCONNECTIONID column.
        /// </summary>
        private void ConvertSVC(DataRow row, IExportDatabaseConfigDAO dao){
            // A DBNull column converts to an empty string here, which skips the column remap at
            // the end.
            String svcannId = row["SVCCONNECTIONID"].ToString();
            String entryxml = row["ENTRYXML"].ToString();

            if (!String.IsNullOrEmpty(entryxml))
            {
                // XDocument.Parse throws on an ENTRYXML that is not well-formed XML, and the
                // exception propagates out of ExportConfig.
                XDocument doc = XDocument.Parse(entryxml);
                XElement svcann = doc.FindElement("SVCANNFeConnectionId");
                XElement svcrs = doc.FindElement("SVCRSNFeConnectionId");

                // Elements that are missing or hold -1 keep their value; the others get whatever
                // id the DAO returns.
                if(svcann != null && svcann.Value != "-1"){
                    svcann.SetValue(dao.getMatchingSVCConnection(svcann.Value));
                }

                if(svcrs != null && svcrs.Value != "-1"){
                    svcrs.SetValue(dao.getMatchingSVCConnection(svcrs.Value));
                }

                // The whole document is written back even when neither element changed.
                // XDocument.ToString omits any XML declaration and indents the text.
                row["ENTRYXML"] = doc.ToString();
            }


            // The column is remapped whenever it holds any value, including -1, which differs from
            // the XML elements above.
            if (!String.IsNullOrEmpty(svcannId))
            {
                row["SVCCONNECTIONID"] = dao.getMatchingSVCConnection(svcannId);

            }
        }

        /// <summary>
        /// Applies MultipleReplace to JOBNAME when ReplaceJobName is set, and to JOBKEY and
        /// JOBKEYEVENTS when ReplaceJobKey is set. Empty or DBNull values are skipped.
        /// </summary>
        private void RenameJob(DataRow row, ExportDatabaseConfigVO config)
        {
            if (config.ReplaceJobName)
            {
                string jobName = row["JOBNAME"].ToString();
                if (!string.IsNullOrEmpty(jobName))
                {
                    row["JOBNAME"] = MultipleReplace(jobName, config.OldLiteral, config.NewLiteral);
                }
            }

            if (config.ReplaceJobKey)
            {
                string jobKey = row["JOBKEY"].ToString();
                string jobKeyEvent = row["JOBKEYEVENTS"].ToString();
                    
                if (!string.IsNullOrEmpty(jobKey))
                {
                    row["JOBKEY"] = MultipleReplace(jobKey, config.OldLiteral, config.NewLiteral);
                }

                if (!string.IsNullOrEmpty(jobKeyEvent))
                {
                    row["JOBKEYEVENTS"] = MultipleReplace(jobKeyEvent, config.OldLiteral, config.NewLiteral);
                }
            }
        }

        /// <summary>
        /// Renames a TBCONNECTION row only when NAME is non-empty and the DAO reports that the ID
        /// belongs to a cold connection. The check runs against the source database.
        /// </summary>
        private void RenameColdName(DataRow row, ExportDatabaseConfigVO config, IExportDatabaseConfigDAO dao){
            string name = row["NAME"].ToString();
            string id = row["ID"].ToString();

            if (!string.IsNullOrEmpty(name) && dao.isColdConnection(id))
            {
                row["NAME"] = MultipleReplace(name, config.OldLiteral, config.NewLiteral);
            }
        }


        /// <summary>
        /// TABLENAME is rewritten when ReplaceColdTable is set. Inside METADATAFILE, the metadata
        /// element's name attribute is rewritten when ReplaceColdMetadata is set. Its tablename
        /// attribute is rewritten too when ReplaceColdTable is also set, which keeps it in step
        /// with the TABLENAME column.
        /// </summary>
        private void RenameColdTables(DataRow row, ExportDatabaseConfigVO config)
        {
            string tableName = row["TABLENAME"].ToString();
            string metadata = row["METADATAFILE"].ToString();
            
            if (!string.IsNullOrEmpty(tableName) && config.ReplaceColdTable)
            {
                row["TABLENAME"] = MultipleReplace(tableName, config.OldLiteral, config.NewLiteral);
            }

            if (!string.IsNullOrEmpty(metadata) && config.ReplaceColdMetadata)
            {
                XDocument doc = XDocument.Parse(metadata);
                XAttribute metadataName = doc.FindElement("metadata").FindAttribute("name");
                metadataName.SetValue(MultipleReplace(metadataName.Value, config.OldLiteral, config.NewLiteral));

                if (config.ReplaceColdTable)
                {
                    XAttribute attribute = doc.FindElement("metadata").FindAttribute("tablename");
                    attribute.SetValue(MultipleReplace(attribute.Value, config.OldLiteral, config.NewLiteral));
                }

                // The column receives the reserialized document whenever ReplaceColdMetadata is
                // set and METADATAFILE is non-empty, even if no text matched.
                row["METADATAFILE"] = doc.ToString();
            }
        }

        /// <summary>
        /// Sets COMPILED to 0 when UncompiledCold is set and the column holds a value; a DBNull
        /// value stays as it is.
        /// </summary>
        private void UncompileColdConnection(DataRow row, ExportDatabaseConfigVO config)
        {

            if(config.UncompiledCold){
                string compiled = row["COMPILED"].ToString();
                if (!string.IsNullOrEmpty(compiled))
                {
                    row["COMPILED"] = 0;
                }
        }
        }
        
        /// <summary>
        /// Sets REGISTERED to 0 unless CONTROLID reads exactly "1" or REGISTERED is null. The entry
        /// and cold instance methods below apply the same rule.
        /// </summary>
        private void UncompileInstance(DataRow row, ExportDatabaseConfigVO config)
        {
            string controlid = row["CONTROLID"].ToString();
            string registered = row["REGISTERED"].ToString();
            
            if (!string.IsNullOrEmpty(registered) && !"1".Equals(controlid))
            {
                row["REGISTERED"] = 0;
            }
            
        }

        private void UncompileEntryInstance(DataRow row, ExportDatabaseConfigVO config)
        {
            string controlid = row["CONTROLID"].ToString();
            string registered = row["REGISTERED"].ToString();
            
            if (!string.IsNullOrEmpty(registered) && !"1".Equals(controlid))
            {
                row["REGISTERED"] = 0;
            }
            
        }

        private void UncompileColdInstance(DataRow row, ExportDatabaseConfigVO config)
        {
            string controlid = row["CONTROLID"].ToString();
            string registered = row["REGISTERED"].ToString();
            
            if (!string.IsNullOrEmpty(registered) && !"1".Equals(controlid))
            {
                row["REGISTERED"] = 0;
            }

        }

        /// <summary>
        /// No CONTROLID check here: any non-null REGISTERED becomes 0.
        /// </summary>
        private void UncompileColdFileGeneratorInstance(DataRow row, ExportDatabaseConfigVO config)
        {
            string registered = row["REGISTERED"].ToString();
            
            if (!string.IsNullOrEmpty(registered))
            {
                row["REGISTERED"] = 0;
            }

        }

       /// <summary>
       /// Same rule as the cold file generator: any non-null REGISTERED becomes 0 regardless of
       /// other columns.
       /// </summary>
       private void UncompileDfeInstance(DataRow row, ExportDatabaseConfigVO config)
        {
            string registered = row["REGISTERED"].ToString();
            
            if (!string.IsNullOrEmpty(registered))
            {
                row["REGISTERED"] = 0;
            }

        }

        /// <summary>
        /// Replaces each piece of oldChar, split on ';', with newChar, ignoring case. The
        /// replacements chain, so later pieces see earlier results. Example: "Prod-Job PROD" with
        /// "prod;job" and "Test" becomes "Test-Job Test" after the first piece, then "Test-Test
        /// Test".
        /// </summary>
        private string MultipleReplace(string value, string oldChar, string newChar){
            string[] oldStrings = oldChar.Split(';');
            string result = value;

            foreach (string valueString in oldStrings)
            {
                // Regex.Escape makes each piece match literally, so characters such as . or * are
                // not read as regex syntax. Doubling $ keeps the replacement literal, so text like
                // $1 in newChar is not taken as a group reference.
                result = Regex.Replace(result, Regex.Escape(valueString), 
                    newChar.Replace("$", "$$"), RegexOptions.IgnoreCase);
            }

            return result;
        }
    }
}
