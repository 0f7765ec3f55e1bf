/*
 * Reads process records from TBPROCESS, often joined with TBPROCESSDATA and TBLOGDOCUMENT, and
 * answers questions about them: whether a log document has pending work, a process's status or
 * kind, and which process matches a document key, a log document or a process data id. Each query
 * is a text template whose {0} slots receive the provider's parameter prefix, with values bound
 * through DataBaseParameters and run on the class's dbConnection and dbTransaction. A matched row
 * is copied into a NewProcessVO by FillProcess and then passed through DeCompressProcess (or
 * DeCompressProcessList) before it is returned. When nothing matches, callers get null, an Empty
 * enum value, false or -1, depending on the method.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using System.Text;
using JalvaTec.Services.Business.LogDocument;

namespace JalvaTec.Services.DAO.Core
{
  [Guid("EFB4B8F5-EA7E-465A-87BC-38BE30276FFE")]
  public abstract partial class AbstractProcessDAOImpl : AbstractDAOImpl, IProcessDAO, IDatabaseDAO
  {
    /// <summary>
    /// Answers only whether at least one row exists for this log document with one of the literal
    /// statuses and the literal kind written in the query; the matching process ids themselves are
    /// discarded.
    /// </summary>
    public bool HasPendingADeProcess(long logDocId)
    {
      string sql = @"SELECT TP.PROCESSID
                                  FROM TBPROCESS TP
                                  WHERE TP.LOGDOCID = {0}LOGDOCID
                                  AND TP.PROCESSSTATUS IN (8, 9, 10)
                                  AND TP.KIND = 170";

      // The same template serves several database providers: {0} becomes each provider's parameter
      // marker, while the status and kind values stay literal SQL rather than bound parameters.
      sql = string.Format(sql, dbProvider.DBParameterPrefix());
      var parameters = new DataBaseParameters(dbProvider);
      parameters.Add("LOGDOCID", logDocId);

      // Runs on the connection and transaction held by the base class, so it sees uncommitted rows
      // of the same transaction; Tables[0] is read without checking that a table came back.
      var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
      if (ds.Tables[0].Rows.Count == 0)
        return false;
      else
        return true;
    }

    public bool HasPendingProcessesForLogDocument(long logDocId)
    {
      // Statuses come from the enum and are cast to integers through GetHashCode, so the IN list
      // tracks the enum values rather than literals in the SQL.
      var processesStatuses = new List<int> {
        NewProcessStatus.NotProcessed.GetHashCode(),
        NewProcessStatus.InProcessing.GetHashCode()
      };
      // Joined as a plain comma list, e.g. values 0 and 1 become "0,1", and concatenated straight
      // into the IN clause below; only the log document id is a bound parameter.
      var processesStatusesStr = string.Join(",", processesStatuses);
      string dbParameterPrefix = dbProvider.DBParameterPrefix();

      string sql = @"SELECT TP.PROCESSID
                                  FROM TBPROCESS TP
                                  WHERE TP.LOGDOCID = " + dbParameterPrefix + @"LOGDOCID
                                  AND TP.PROCESSSTATUS IN (" + processesStatusesStr + ")";

      var parameters = new DataBaseParameters(dbProvider);
      parameters.Add("LOGDOCID", logDocId);


      var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
      if (ds.Tables[0].Rows.Count == 0)
        return false;
      else
        return true;
    }

    /// <summary>
    /// Queue and job-based reads are declared abstract, so each concrete subclass supplies its own
    /// SQL for them.
    /// </summary>
    public abstract Queue<NewProcessVO> GetPendingB2BProcess(List<int> jobIdList);

    public abstract Queue<NewProcessVO> GetPendingB2BAlertProcess(List<int> jobIdList);

    public abstract Queue<NewProcessVO> GetPendingB2BDirectoryProcess();


    public abstract List<NewProcessVO> GetPendingEntryStatusValidationProcess(long jobId);

    /// <summary>
    /// Both joins are INNER, so a process that lacks a TBPROCESSDATA row or a TBLOGDOCUMENT row
    /// yields null just as a missing id does.
    /// </summary>
    public NewProcessVO GetProcess(long processID)
    {
      string sql = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
                                  TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY
                                  FROM TBPROCESS TP
                                  INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                                  INNER JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
                                  WHERE TP.PROCESSID = {0}PROCESSID";

      sql = string.Format(sql, dbProvider.DBParameterPrefix());
      var parameters = new DataBaseParameters(dbProvider);
      parameters.Add("PROCESSID", processID);

      var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
      if (ds.Tables[0].Rows.Count == 0)
        return null;
      else
      {
        var row = ds.Tables[0].Rows[0];
        var processVO = new NewProcessVO();
        // FillProcess copies the row's columns into the new object; the value returned is whatever
        // DeCompressProcess gives back for it, not necessarily the same instance.
        FillProcess(row, processVO);
        return DeCompressProcess(processVO);
      }
    }

    /// <summary>
    /// Starts from the log document's status history rather than from TBPROCESS, so only processes
    /// referenced by a status row can be found.
    /// </summary>
    public NewProcessVO GetProcessForLastLogStatus(long logDocID, ProcessorEnum kind)
    {
      var sql =
        @"SELECT 
                                    P.PROCESSID, P.PROCESSDATAID, P.JOBID, P.LOGDOCID, P.PROCESSSTATUS, P.PRINTERID, P.STARTDATE, P.ENDDATE, P.KIND, 
                                    P.CONNECTIONID, P.REGISTRYPROCESSID, P.DOCSEARCHPROTOCOL, PD.PROCESSDATAID, PD.DOCUMENTLEGACY, PD.RETXML, 
                                    PD.PROCESSFILENAME, PD.EXTRADOC, DOC.ACCESSKEY
                                FROM TBLOGDOCUMENTSTATUS LS
                                    INNER JOIN TBPROCESS P ON LS.PROCESSID = P.PROCESSID
                                    INNER JOIN TBPROCESSDATA PD ON P.PROCESSDATAID = PD.PROCESSDATAID
                                    INNER JOIN TBLOGDOCUMENT DOC ON LS.LOGDOCID = DOC.LOGDOCID
                                WHERE LS.LOGDOCID = {0}LOGDOCID AND P.KIND = {0}KIND
                                ORDER BY LS.LOGDOCSTATUSID DESC";

      sql = string.Format(sql, dbProvider.DBParameterPrefix());
      var parameters = new DataBaseParameters(dbProvider)
      {
        { "LOGDOCID", logDocID },
        { "KIND", kind.GetHashCode() },
      };

      var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
      if (ds.Tables[0].Rows.Count == 0)
        return null;
      else
      {
        var row = ds.Tables[0].Rows[0];
        var processVO = new NewProcessVO();
        FillProcess(row, processVO);
        return DeCompressProcess(processVO);
      }
    }

    /// <summary>
    /// Returns NewProcessStatus.Empty when the id is unknown, so callers can't tell a missing
    /// process from one whose stored status equals Empty.
    /// </summary>
    public NewProcessStatus GetProcessStatus(long processID)
    {
      string sql = @"SELECT PROCESSSTATUS
                                  FROM TBPROCESS
                                  WHERE PROCESSID = {0}PROCESSID";

      sql = string.Format(sql, dbProvider.DBParameterPrefix());
      var parameters = new DataBaseParameters(dbProvider);
      parameters.Add("PROCESSID", processID);

      var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
      if (ds.Tables[0].Rows.Count == 0)
        return NewProcessStatus.Empty;
      else
        return (NewProcessStatus)Convert.ToInt32(ds.Tables[0].Rows[0]["PROCESSSTATUS"]);
    }

    /// <summary>
    /// Same pattern as GetProcessStatus but on KIND; an unknown id gives ProcessorEnum.Empty.
    /// </summary>
    public ProcessorEnum GetProcessType(long processID)
    {
      string sql = @"SELECT KIND
                                  FROM TBPROCESS
                                  WHERE PROCESSID = {0}PROCESSID";

      sql = string.Format(sql, dbProvider.DBParameterPrefix());
      var parameters = new DataBaseParameters(dbProvider);
      parameters.Add("PROCESSID", processID);

      var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
      if (ds.Tables[0].Rows.Count == 0)
        return ProcessorEnum.Empty;
      else
        return (ProcessorEnum)Convert.ToInt32(ds.Tables[0].Rows[0]["KIND"]);
    }

    /// <summary>
    /// Finds the send-type process tied to one process data row; forceEpec changes which four kinds
    /// count as a match.
    /// </summary>
    public NewProcessVO GetSendProcessByProcessDataId(long processDataID, bool forceEpec)
    {
      string sql = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
                                  TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY
                                  FROM TBPROCESS TP
                                  INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                                  INNER JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
                                  WHERE TPD.PROCESSDATAID = {0}PROCESSDATAID 
                                  AND TP.KIND IN ({1}, {2}, {3}, {4})";

      // With forceEpec the kind set includes NFeAbort and leaves out NFeEPECEvent; without it the
      // reverse. NFeSend, CTeSend and MDFeSend match in both cases.
      if (forceEpec)
      {
        // Slot {0} takes the parameter prefix and {1}..{4} take the four kind numbers, so the
        // argument order must line up with the placeholders in the template.
        sql = string.Format(sql,
                            dbProvider.DBParameterPrefix(),
                            ProcessorEnum.NFeSend.GetHashCode(),
                            ProcessorEnum.CTeSend.GetHashCode(), ProcessorEnum.MDFeSend.GetHashCode(),
                            ProcessorEnum.NFeAbort.GetHashCode());
      }
      else
      {
        sql = string.Format(sql,
                            dbProvider.DBParameterPrefix(),
                            ProcessorEnum.NFeSend.GetHashCode(),
                            ProcessorEnum.CTeSend.GetHashCode(),
                            ProcessorEnum.NFeEPECEvent.GetHashCode(),
                            ProcessorEnum.MDFeSend.GetHashCode());
      }

      var parameters = new DataBaseParameters(dbProvider)
      {
        { "PROCESSDATAID", processDataID }
      };

      var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
      if (ds.Tables[0].Rows.Count == 0)
        return null;
      else
      {
        // The query has no ORDER BY, so when several processes of the listed kinds share this
        // process data id, which one comes first is up to the database.
        var row = ds.Tables[0].Rows[0];
        var processVO = new NewProcessVO();
        FillProcess(row, processVO);
        return DeCompressProcess(processVO);
      }
    }

    /// <summary>
    /// Joins only the log document, so the process data columns are not selected and the returned
    /// object is filled from process and access key columns alone.
    /// </summary>
    public NewProcessVO GetProcessWithoutProcessData(long processID)
    {
      NewProcessVO processVO = null;

      string sql = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
                                  TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TL.ACCESSKEY
                                  FROM TBPROCESS TP
                                  INNER JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
                                  WHERE TP.PROCESSID = {0}PROCESSID";

      sql =
          string.Format(
              sql, dbProvider.DBParameterPrefix());
      var parameters = new DataBaseParameters(dbProvider)
      {
        { "PROCESSID", processID }
      };

      var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
      // When no row matches, processVO stays null and that null is still handed to
      // DeCompressProcess, whose result is returned as is.
      if (ds.Tables[0].Rows.Count > 0)
      {
        processVO = new NewProcessVO();
        FillProcess(ds.Tables[0].Rows[0], processVO);
      }

      return DeCompressProcess(processVO);
    }

    /// <summary>
    /// Skips the TBLOGDOCUMENT join, so a process whose log document row is absent can still be
    /// found; ACCESSKEY is not selected here.
    /// </summary>
    public NewProcessVO GetProcessWithoutLogDocument(long processID)
    {

      string sql = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
                                  TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC
                                  FROM TBPROCESS TP
                                  INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                                  WHERE TP.PROCESSID = {0}PROCESSID";

      sql = string.Format(sql, dbProvider.DBParameterPrefix());
      var parameters = new DataBaseParameters(dbProvider)
      {
        { "PROCESSID", processID }
      };

      var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
      if (ds.Tables[0].Rows.Count == 0)
        return null;
      else
      {
        var row = ds.Tables[0].Rows[0];
        var processVO = new NewProcessVO();
        FillProcess(row, processVO);
        return DeCompressProcess(processVO);
      }
    }

    /// <summary>
    /// Looks a process up by document key: the key is split into its fields, which are matched
    /// against the indexed log document columns rather than against ACCESSKEY directly.
    /// </summary>
    public NewProcessVO GetProcess(string documentKey, ProcessorEnum processorType)
    {
      NewProcessVO processVO;

      string sql = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
                                  TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY
                                  FROM TBPROCESS TP
                                  INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                                  INNER JOIN  TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
                                  WHERE TP.KIND = {0}KIND 
                                  AND TL.EMISSIONTYPE = {0}EMISSIONTYPE
                                  AND TL.MODEL = {0}MODEL
                                  AND TL.SERIE = {0}SERIE
                                  AND TL.DOCUMENTNUMBER = {0}DOCUMENTNUMBER
                                  AND TL.CNPJEMITBASE = {0}CNPJEMITBASE
                                  AND TL.CNPJEMITORDEM = {0}CNPJEMITORDEM
                                  AND TL.CNPJEMITDV = {0}CNPJEMITDV ORDER BY TP.PROCESSID DESC";

      // Only the prefix is formatted in; every document field below is bound as a parameter.
      sql =
          string.Format(
              sql, dbProvider.DBParameterPrefix());

      documentKey = documentKey.RemoveDocumentKeyPrefix();
      string cnpjEmit, docModel, serie, docNumber, emissionType;
      // GetDocumentNumberFields fills the five out strings from the bare key; they stay text until
      // converted below.
      HelperXml.GetDocumentNumberFields(documentKey.RemoveDocumentKeyPrefix(), out cnpjEmit, out docModel, out serie, out docNumber, out emissionType);

      // The issuer id is split into base, order and check parts to match the three separate
      // CNPJEMIT columns.
      var cnpjParams = HelperXml.GetParamsCNPJAlfa(cnpjEmit);

      // Convert.ToInt16/32/64 throw FormatException for non-numeric text and OverflowException for
      // values out of range, so a malformed key fails here before any query runs.
      var parameters = new DataBaseParameters(dbProvider)
      {
        { "KIND", processorType.GetHashCode() },
        { "EMISSIONTYPE", Convert.ToInt16(emissionType) },
        { "MODEL", Convert.ToInt16(docModel) },
        { "SERIE", Convert.ToInt16(serie) },
        { "DOCUMENTNUMBER", Convert.ToInt64(docNumber) },
        { "CNPJEMITBASE", Convert.ToInt64(cnpjParams.CnpjBase) },
        { "CNPJEMITORDEM", Convert.ToInt32(cnpjParams.CnpjOrdem) },
        { "CNPJEMITDV", Convert.ToInt16(cnpjParams.CnpjDv) }
      };

      var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
      if (ds.Tables[0].Rows.Count > 0)
      {
        var row = ds.Tables[0].Rows[0];

        // Fields alone may match more than one key, so the newest row's ACCESSKEY must equal the
        // bare key, compared case-insensitively; a null or different key returns null without
        // trying older rows.
        if (row["ACCESSKEY"] == DBNull.Value || !row["ACCESSKEY"].ToString().Equals(documentKey.RemoveDocumentKeyPrefix(), StringComparison.OrdinalIgnoreCase))
        {
          return null;
        }

        processVO = new NewProcessVO();
        FillProcess(ds.Tables[0].Rows[0], processVO);
        return DeCompressProcess(processVO);
      }
      else
        return null;
    }

    /// <summary>
    /// Same key lookup as GetProcess, but prefers a process that has a status row of KIND 0 for the
    /// same log document.
    /// </summary>
    public NewProcessVO GetProcessAuthorized(string documentKey, ProcessorEnum processorType)
    {
      NewProcessVO processVO;

      string sql = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
                                  TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY, LS.LOGDOCSTATUSID
                                  FROM TBPROCESS TP
                                  INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                                  INNER JOIN  TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
                                  LEFT JOIN TBLOGDOCUMENTSTATUS LS ON TP.PROCESSID = LS.PROCESSID AND LS.LOGDOCID = TL.LOGDOCID AND LS.KIND = 0
                                  WHERE TP.KIND = {0}KIND 
                                  AND TL.EMISSIONTYPE = {0}EMISSIONTYPE
                                  AND TL.MODEL = {0}MODEL
                                  AND TL.SERIE = {0}SERIE
                                  AND TL.DOCUMENTNUMBER = {0}DOCUMENTNUMBER
                                  AND TL.CNPJEMITBASE = {0}CNPJEMITBASE
                                  AND TL.CNPJEMITORDEM = {0}CNPJEMITORDEM
                                  AND TL.CNPJEMITDV = {0}CNPJEMITDV
                                  ORDER BY TP.PROCESSID DESC";

      sql =
          string.Format(
              sql, dbProvider.DBParameterPrefix());

      string cnpjEmit, docModel, serie, docNumber, emissionType;
      HelperXml.GetDocumentNumberFields(documentKey.RemoveDocumentKeyPrefix(), out cnpjEmit, out docModel, out serie, out docNumber, out emissionType);
      var cnpjParams = HelperXml.GetParamsCNPJAlfa(cnpjEmit);

      var parameters = new DataBaseParameters(dbProvider)
      {
        { "KIND", processorType.GetHashCode() },
        { "EMISSIONTYPE", Convert.ToInt16(emissionType) },
        { "MODEL", Convert.ToInt16(docModel) },
        { "SERIE", Convert.ToInt16(serie) },
        { "DOCUMENTNUMBER", Convert.ToInt64(docNumber) },
        { "CNPJEMITBASE", Convert.ToInt64(cnpjParams.CnpjBase) },
        { "CNPJEMITORDEM", Convert.ToInt32(cnpjParams.CnpjOrdem) },
        { "CNPJEMITDV", Convert.ToInt16(cnpjParams.CnpjDv) }
      };

      var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
      if (ds.Tables[0].Rows.Count > 0)
      {
        // Rows arrive newest process first; e.g. process 30 with no status and process 25 with one
        // return 25, and if no row has a status, process 30 is returned by the fallback below.
        foreach (DataRow row in ds.Tables[0].Rows)
        {
          if (row["LOGDOCSTATUSID"] != DBNull.Value)
          {
            processVO = new NewProcessVO();
            FillProcess(row, processVO);
            return DeCompressProcess(processVO);
          }
        }

        // Fallback: when no row carries a status id, the newest matching process is used anyway,
        // so a non-empty result set never yields null here.
        processVO = new NewProcessVO();
        FillProcess(ds.Tables[0].Rows[0], processVO);
        return DeCompressProcess(processVO);
      }
      else
        return null;
    }


    /// <summary>
    /// Like GetProcessAuthorized, but a process qualifies only through a TBLOGDOCMESSAGE row with
    /// one of the three literal message codes, and the ticket's status date limits which message
    /// counts.
    /// </summary>
    public NewProcessVO GetProcessAuthorizedWithTicket(String documentKey, ProcessorEnum processorType, LogDocumentStatusVO ticketStatus)
    {
      NewProcessVO processVO;

      string sql = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
                                  TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY, LS.LOGDOCSTATUSID, MSG.MSGCODE, MSG.MSGDATE
                                  FROM TBPROCESS TP
								                  INNER JOIN TBLOGDOCMESSAGE MSG ON TP.PROCESSID = MSG.PROCESSID
                                  INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                                  INNER JOIN  TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
                                  LEFT JOIN TBLOGDOCUMENTSTATUS LS ON TP.PROCESSID = LS.PROCESSID AND LS.LOGDOCID = TL.LOGDOCID AND LS.KIND = 0
                                  WHERE TP.KIND = {0}KIND 
                                  AND TL.EMISSIONTYPE = {0}EMISSIONTYPE
                                  AND TL.MODEL = {0}MODEL
                                  AND TL.SERIE = {0}SERIE
                                  AND TL.DOCUMENTNUMBER = {0}DOCUMENTNUMBER
                                  AND TL.CNPJEMITBASE = {0}CNPJEMITBASE
                                  AND TL.CNPJEMITORDEM = {0}CNPJEMITORDEM
                                  AND TL.CNPJEMITDV = {0}CNPJEMITDV
                                  AND MSG.MSGCODE IN (100, 150, 122)
                                  ORDER BY TP.PROCESSID DESC";

      sql =
          string.Format(
              sql, dbProvider.DBParameterPrefix());

      string cnpjEmit, docModel, serie, docNumber, emissionType;
      HelperXml.GetDocumentNumberFields(documentKey.RemoveDocumentKeyPrefix(), out cnpjEmit, out docModel, out serie, out docNumber, out emissionType);
      var cnpjParams = HelperXml.GetParamsCNPJAlfa(cnpjEmit);

      var parameters = new DataBaseParameters(dbProvider)
      {
        { "KIND", processorType.GetHashCode() },
        { "EMISSIONTYPE", Convert.ToInt16(emissionType) },
        { "MODEL", Convert.ToInt16(docModel) },
        { "SERIE", Convert.ToInt16(serie) },
        { "DOCUMENTNUMBER", Convert.ToInt64(docNumber) },
        { "CNPJEMITBASE", Convert.ToInt64(cnpjParams.CnpjBase) },
        { "CNPJEMITORDEM", Convert.ToInt32(cnpjParams.CnpjOrdem) },
        { "CNPJEMITDV", Convert.ToInt16(cnpjParams.CnpjDv) }
      };

      var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
      if (ds.Tables[0].Rows.Count > 0)
      {
        // Scans newest process first and returns the first row whose message date is not after
        // ticketStatus.StatusDate; e.g. a ticket dated the 10th skips a message from the 12th and
        // takes one from the 9th.
        foreach (DataRow row in ds.Tables[0].Rows)
        {
          // ticketStatus must not be null, and MSGDATE must convert to a DateTime; LOGDOCSTATUSID
          // is selected but not checked in this method.
          var messageDate = Convert.ToDateTime(row["MSGDATE"]);
          if (messageDate <= ticketStatus.StatusDate)
          {
            processVO = new NewProcessVO();
            FillProcess(row, processVO);
            return DeCompressProcess(processVO);
          }
        }
      }

      // Unlike GetProcessAuthorized there is no fallback: if every message is newer than the
      // ticket, the result is null.
      return null;
    }

    /// <summary>
    /// Returns every process of the given kinds for one log document, newest first; processorTypes
    /// is turned into an inline list for the IN clause.
    /// </summary>
    public List<NewProcessVO> GetProcessList(long logDocId, params ProcessorEnum[] processorTypes)
    {
      var values = new StringBuilder();
      // Builds a comma list without a trailing comma, e.g. kinds 3 and 7 become "3,7"; callers
      // pass at least one type, because with none the IN list is left empty.
      for (int i = 0; i < processorTypes.Length; i++)
      {
        if (i > 0)
          values.Append(",");

        values.Append(processorTypes[i].GetHashCode());
      }

      // The LEFT JOIN to TBEVENT gives one row per event of the process data, so a process with
      // two events is added to the list twice.
      string sql = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
                                  TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY, TE.EVENTID, TE.TPEVENTO, TE.NSEQ
                                  FROM TBPROCESS TP
                                  INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                                  INNER JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
                                  LEFT JOIN TBEVENT TE ON TP.PROCESSDATAID = TE.PROCESSDATAID
                                  WHERE TP.KIND IN ({1}) 
                                  AND TL.LOGDOCID = {0}LOGDOCID
                                  ORDER BY TP.PROCESSID DESC";

      // Here {1} receives the StringBuilder, whose text is inserted as the kind list, while {0} is
      // the parameter prefix.
      sql =
          string.Format(
              sql, dbProvider.DBParameterPrefix(), values);

      var parameters = new DataBaseParameters(dbProvider)
      {
        { "LOGDOCID", logDocId }
      };

      var processVOs = new List<NewProcessVO>();
      var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

      // Unlike the other methods this checks Tables.Count first, so a result with no table gives
      // an empty list instead of an exception.
      if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
      {
        foreach (DataRow row in ds.Tables[0].Rows)
        {
          var processVO = new NewProcessVO();
          FillProcess(row, processVO);
          processVOs.Add(processVO);
        }
      }

      // Decompression runs once over the whole list after every row is filled, not per row.
      return DeCompressProcessList(processVOs);
    }

    /// <summary>
    /// Returns the lowest PROCESSID for the log document among processes with a positive
    /// PROCESSDATAID, i.e. the earliest one that carries process data; -1 when there is none.
    /// </summary>
    public long GetProcessWithProcessDataAsc(long logDocID)
    {
      string sql =
          @"SELECT PROCESSID FROM TBPROCESS WHERE LOGDOCID = {0}LOGDOCID AND PROCESSDATAID > 0 ORDER BY PROCESSID ASC";


      sql = string.Format(sql, dbProvider.DBParameterPrefix());
      var parameters = new DataBaseParameters(dbProvider);
      parameters.Add("LOGDOCID", logDocID);

      var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
      if (ds.Tables[0].Rows.Count == 0)
        return -1;
      else
      {
        return Convert.ToInt64(ds.Tables[0].Rows[0]["PROCESSID"]);
      }
    }
  }
}
