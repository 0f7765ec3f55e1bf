/*
 * Turns one way connection's batch of queued documents into child rows for controlled printing.
 * For each document, Execute reads the XML, copies every configured field into the shared
 * WayDocumentData, and hashes the group and identify values to find or create the master row. It
 * then snapshots the print-sequence and counter values into a WayChildInsertVO. All collected rows
 * go to the way service in a single InsertChildren call after the loop. A BusinessException marks
 * only that document as failed and the loop goes on; any other exception marks the document and is
 * rethrown, so nothing from the batch is inserted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Oblato.Parser;

using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;

using log4net;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Util.Log;
using IWayProcessService = JalvaTec.Services.Business.Way.IWayProcessService;

namespace JalvaTec.Services.Business.Way
{
    class ProcessWayDocuments
    {
        #region Fields

        private WayProcessManager _manager;
        private WayManagerData _wayManagerData;
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.WayLog);
        /// <summary>
        /// Error log template: {0} is the log document's key and {1} is the exception message.
        /// </summary>
        private static readonly string DataErrorFound = "Não foi possível gravar documento para a impressão controlada. Documento: {0}. Detalhes: {1}";
        #endregion

        #region Constructors

        public ProcessWayDocuments(WayProcessManager manager, WayManagerData wayManagerData)
        {
            _manager = manager;
            _wayManagerData = wayManagerData;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Must receive a List&lt;WayDocumentVO&gt;, the state object queued by WayProcessManager;
        /// it always returns null, and it returns nothing to the pool beyond what it saves through
        /// the way service.
        /// </summary>
        public object Execute(object data)
        {
            WayConnectionVO wcvo = _wayManagerData.WayConnection;
            WayDocumentData wdd = _wayManagerData.WayDocument;
            XmlManipulation xmlMan = new XmlManipulation();
            List<WayDocumentVO> documents = (List<WayDocumentVO>)data;

            // Resolved lazily by SaveLogMessage on the first failing document and reused for any
            // later failures.
            ILogDocumentService logDocumentService = null;

            IWayProcessService wayService = (IWayProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.WayProcess);

            // Maps a field hash to its master row id for this batch, so documents that share group
            // and identify values cost only one lookup or insert.
            IDictionary<long, long> locatedWay = new Dictionary<long, long>();
            List<WayChildInsertVO> childInsert = new List<WayChildInsertVO>();

            foreach (WayDocumentVO wdvo in documents)
            {
                xmlMan.InitializeComponent(wdvo.XmlData);
                // Nulls every field value left over from the previous document, because a failure
                // part-way through the field loop would otherwise leave stale values behind.
                wdd.Clear();

                try
                {
                    List<TORRELIOWayFieldVO> fields = new List<TORRELIOWayFieldVO>();

                    foreach (TORRELIOWayFieldVO field in wcvo.WayFields)
                    {
                        string value = xmlMan.TagSeek(field.FieldName);
                        
                        // A missing counter raises a plain Exception rather than a
                        // BusinessException, so it reaches the second catch and aborts the whole
                        // batch.
                        if (field.FieldType == JalvaTec.eForms.VO.Job.WayFieldType.Counter)
                            if (string.IsNullOrEmpty(value))
                                throw new Exception("Não foi localizado o campo do tipo contador");
                        
                        // The WayInnerData setter converts the text here; if a number or date
                        // fails to parse, it throws a BusinessException that fails only this
                        // document.
                        wdd.SetFieldValue(field.FieldName, value);
                        // Only these two field types go to the child row; group and identify
                        // fields are used solely for the hash.
                        if (field.FieldType == JalvaTec.eForms.VO.Job.WayFieldType.PrintSequence || field.FieldType == JalvaTec.eForms.VO.Job.WayFieldType.Counter)
                            fields.Add(field);
                    }

                    // Throws a BusinessException when any group or identify field has no value.
                    int hashCode = wdd.GetWayHashCode();

                    long wayId;
                    if (!locatedWay.TryGetValue(hashCode, out wayId))
                    {
                        // A result of -1 means no master row matches, so one is inserted from this
                        // document and its id is used instead.
                        wayId = wayService.FindWayByHashCode(hashCode, wcvo);
                        if (wayId == -1)
                            wayId = wayService.InsertMasterTable(hashCode, wdvo, wdd, wcvo);

                        locatedWay[hashCode] = wayId;
                    }

                    WayChildInsertVO wciVO = new WayChildInsertVO();
                    wciVO.LogDocId = wdvo.LogDocId;
                    wciVO.WayDocumentId = wdvo.Id;
                    wciVO.WayRowId = wayId;
                    // Cloned because the WayInnerData objects in wdd are reused and cleared for
                    // the next document; each clone keeps this document's value.
                    wciVO.Fields = fields.Select(f => (WayInnerData)wdd.GetWayData(f.FieldName).Clone()).ToList();

                    // The {0} placeholder is filled with LogDocId by DebugFormat, producing text
                    // like "... LOGDOCID: 57 - Campo=Valor: SEQ=3, CONT=12".
                    StringBuilder sb = new StringBuilder("Processando informações do documento - LOGDOCID: {0} - Campo=Valor: ");
                    bool first = true;
                    foreach (WayInnerData wid in wciVO.Fields)
                    {
                        if (first)
                            first = false;
                        else
                            sb.Append(", ");
                        sb.AppendFormat("{0}={1}", wid.ColumnName.ToUpper(), wid.Value);
                    }

                    _log.DebugFormat(sb.ToString(), wdvo.LogDocId);

                    childInsert.Add(wciVO);
                }
                catch (BusinessException ex)
                {
                    logDocumentService = SaveLogMessage(logDocumentService, wayService, wdvo, ex);
                }
                catch (Exception ex)
                {
                    SaveLogMessage(logDocumentService, wayService, wdvo, ex);
                    throw ex;
                }
            }

            // Runs only if at least one document succeeded; an insert failure is logged and
            // rethrown with its stack intact.
            if (childInsert.Count > 0)
            {
                try
                {
                    wayService.InsertChildren(childInsert, wcvo);
                }
                catch (Exception ex)
                {
                    _log.Error(ex.Message);
                    throw;
                }
                childInsert.Clear();
                childInsert = null;
            }

            return null;
        }

        /// <summary>
        /// Looks up the log document only to get its key for the error log, then sets the way
        /// document's error status; it returns the service so the caller can keep it for later
        /// failures.
        /// </summary>
        private ILogDocumentService SaveLogMessage(ILogDocumentService logDocumentService, IWayProcessService wayService, WayDocumentVO wdvo, Exception ex)
        {
            if (logDocumentService == null)
                logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);

            LogDocumentVO ldvo = logDocumentService.FindLogDocumentById(wdvo.LogDocId);
            _log.ErrorFormat(DataErrorFound, ldvo.DocumentKey, ex.Message);

            wayService.SetErrorStatus(wdvo.Id, ex.Message);
            return logDocumentService;
        }

        #endregion
    }
}
