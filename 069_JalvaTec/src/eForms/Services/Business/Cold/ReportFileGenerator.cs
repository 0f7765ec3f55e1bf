/*
 * Builds Excel report files in the background for queued requests. AddRequestToProcessing puts
 * requests into a dictionary guarded by a lock. Start launches a worker thread that, every five
 * seconds, takes a snapshot of that dictionary. For each request whose status is Exported, the
 * worker loads its documents, writes them into one worksheet, marks the instance Finished and then
 * drops the request from the queue. A line whose longest column is too long for one cell is spread
 * over several rows. Start also runs a second thread that forces garbage collection every five
 * seconds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using ClosedXML.Excel;
using log4net;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.Services.Business.Cold
{
    public class ReportFileGenerator
    {
        private IColdService _coldService;
        private readonly ILog _log;
        
        private readonly object _lockProcessingReports = new object();
        /// <summary>
        /// Pending requests keyed by RequestId. Callers of AddRequestToProcessing and the worker
        /// thread both touch it, so every access goes through _lockProcessingReports.
        /// </summary>
        private readonly Dictionary<long, RequestInstance> _processingReports;

        /// <summary>
        /// Target folder for the .xlsx files; CombineDocumentsAndSaveExcel joins it with each
        /// request's file name.
        /// </summary>
        private readonly string GeneratedFilesDirectory;

        public ReportFileGenerator(IColdService coldService, ILog log, string generatedFilesDirectory)
        {
            _coldService = coldService;
            _log = log;
            _processingReports = new Dictionary<long, RequestInstance>();
            GeneratedFilesDirectory = generatedFilesDirectory;
        }

        /// <summary>
        /// Both threads loop forever and are foreground threads, so they keep running until the
        /// process ends; each call starts another pair working on the same queue.
        /// </summary>
        public void Start()
        {
            Thread thread = new Thread(GenerateReportFiles);
            thread.Name = "TGR";

            thread.Start();

            Thread garbageThread= new Thread(ExecuteGarbageCollector);
            garbageThread.Name = "TGB";
            garbageThread.Start();
        }

        /// <summary>
        /// Forces a full collection every five seconds for the life of the process and logs each
        /// run at debug level.
        /// </summary>
        private void ExecuteGarbageCollector()
        {
            while (true)
            {
                _log.Debug("Executando Garbage Collector");
                GC.Collect();
                Thread.Sleep(5 * 1000);
            }
        }

        /// <summary>
        /// A RequestId already queued is ignored, so the first RequestInstance added for that id is
        /// the one processed.
        /// </summary>
        public void AddRequestToProcessing(RequestInstance request)
        {
            lock (_lockProcessingReports)
            {
                if (!_processingReports.ContainsKey(request.RequestId))
                {
                    _processingReports.Add(request.RequestId, request);
                    _log.DebugFormat("Request {0} adicionado à lista de processmaento", request.RequestId);
                }
            }
        }

        /// <summary>
        /// processedRequest tracks the request in hand so either catch can cancel it. The inner
        /// catch keeps one failing request from stopping the others in the same pass.
        /// </summary>
        private void GenerateReportFiles()
        {
            while (true)
            {
                RequestInstance processedRequest = null;
                try
                {
                    List<RequestInstance> pkgsToFinalize = GetRequestsToFinalize();
                    foreach (RequestInstance requestInstance in pkgsToFinalize)
                    {
                        try
                        {
                            // Set before any service call so the catch below knows which request
                            // to cancel.
                            processedRequest = requestInstance;
                            
                            // Requests not yet Exported stay in the dictionary and are checked
                            // again after the next five-second sleep.
                            if (_coldService.HasRequestStatus(requestInstance.RequestId, RequestStatus.Exported))
                            {
                                ProcessRequest(requestInstance);
                                // Reached even when building the file fails, because
                                // ProcessRequest catches its own exceptions and records an error
                                // status; an exception thrown by HasRequestStatus skips this
                                // removal.
                                RemoveRequestFromProcessing(requestInstance.RequestId);
                            }
                        }
                        catch (Exception ex)
                        {
                            HandleProcessingError(processedRequest, ex);
                        }
                    }

                    ClearRequestList(ref pkgsToFinalize);
                }
                catch (Exception ex)
                {
                    HandleProcessingError(processedRequest, ex);
                }
                // Cleared so a failure early in the next pass is not charged to this pass's last
                // request.
                processedRequest = null;
                Thread.Sleep(5 * 1000);
            }
        }

        /// <summary>
        /// Copies the values under the lock, so the worker can run the slow Excel work without
        /// holding it while other threads add requests.
        /// </summary>
        private List<RequestInstance> GetRequestsToFinalize()
        {
            lock (_lockProcessingReports)
            {
                return new List<RequestInstance>(_processingReports.Values);
            }
        }

        /// <summary>
        /// Steps run in order: save the file, mark the instance Finished with its path, then delete
        /// stored documents. Any exception marks the instance FinishedByError and the request
        /// ErrorExcel instead.
        /// </summary>
        private void ProcessRequest(RequestInstance request)
        {
            try
            {
                var generatedDocs = _coldService.FindDocumentsByRequestId(request.RequestId);
                
                _log.DebugFormat("Gerando arquivo Relatório {0} para pacote {1}", request.FileName, request.RequestInstanceId);

                string fileName = CombineDocumentsAndSaveExcel(request, generatedDocs);

                _log.DebugFormat("Arquivo {0} salvo em disco para pacote {1}", fileName, request.RequestInstanceId);

                _coldService.UpdateRequestInstanceStatusAndFileName(request.RequestInstanceId, RequestInstanceStatus.Finished, fileName);
                
                List<long> requestInstanceIds = _coldService.FindRequestInstanceIdByRequestId(request.RequestId);
                // Deletes documents for every instance sharing this RequestId, matching the lookup
                // by RequestId that fed the file.
                requestInstanceIds.ForEach(id => _coldService.DeleteRequestDocuments(id));
            }
            catch (Exception ex)
            {
                _log.DebugFormat("Falha ao gerar arquivo Relatório {0} para pacote {1} - Error: {2}", request.FileName, request.RequestInstanceId, ex.Message);
                _coldService.UpdateRequestInstanceStatus(request.RequestInstanceId, RequestInstanceStatus.FinishedByError);
                _coldService.UpdateRequestStatus(request.RequestId, RequestStatus.ErrorExcel);
            }
        }

        private string CombineDocumentsAndSaveExcel(RequestInstance request, List<ColdRequestDocumentVO> generatedDocs)
        {
            // The request's file name gets an .xlsx extension inside GeneratedFilesDirectory, e.g.
            // "rel.txt" becomes "rel.xlsx"; this full path is returned.
            string combineFile = Path.Combine(GeneratedFilesDirectory, Path.ChangeExtension(request.FileName, ".xlsx"));
            
            using (var templateWorkbook = new XLWorkbook())
            {
                var worksheet = templateWorkbook.Worksheets.Add("Relatório");
                int worksheetRowIndex = 1;

                foreach (ColdRequestDocumentVO generatedDoc in generatedDocs)
                {
                    // Document bytes are decoded as UTF-16 little-endian text, then split on CRLF
                    // or LF.
                    string content = Encoding.Unicode.GetString(generatedDoc.DocumentData);
                    string[] lines = content.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
                    
                    // Each document after the first loses its first line, so only the first
                    // document's first line reaches the sheet.
                    if (generatedDocs.IndexOf(generatedDoc) > 0 && lines.Length > 1)
                    {
                        lines = lines.Skip(1).ToArray();
                    }

                    foreach (string line in lines)
                    {
                        // Blank lines write no row and do not advance worksheetRowIndex, so rows
                        // stay contiguous.
                        if (string.IsNullOrWhiteSpace(line))
                            continue;

                        string[] columnValues = line.Split(new[] { "@QUEBRA@" }, StringSplitOptions.None);
                        
                        // Finds the longest column; on equal lengths the earlier one wins, since
                        // Aggregate replaces only on strictly greater length. Lengths [5, 9, 9]
                        // give index 1.
                        var longColumn = columnValues.Select((value, idx) => new { Index = idx, Value = value }).Aggregate((max, current) => current.Value.Length > max.Value.Length ? current : max);
                        int longColumnIndex = longColumn.Index;
                        string longColumnValue = longColumn.Value;

                        // 32767 is the most characters an Excel cell accepts, so a line whose
                        // longest column fits goes on a single row.
                        if (longColumnValue.Length <= 32767)
                        {
                            InsertLine(worksheet, worksheetRowIndex, columnValues, -1, string.Empty);
                            worksheetRowIndex++;
                        }
                        else
                        {
                            // Otherwise only the longest column is split on ';'. Each chunk gets
                            // its own row, with the other columns repeated. A 70000-character
                            // value needs at least three rows.
                            var chunks = GetChunksByDelimiter(longColumnValue, 32767, ';');

                            foreach (string chunk in chunks)
                            {
                                InsertLine(worksheet, worksheetRowIndex, columnValues, longColumnIndex, chunk);
                                worksheetRowIndex++;
                            }
                        }
                    }
                }
                worksheet.Columns().AdjustToContents();
                templateWorkbook.SaveAs(combineFile);
            }
            return combineFile;
        }

        /// <summary>
        /// Fills one row using 1-based column numbers. With longColumnIndex -1, every original
        /// value is written; otherwise that column receives chunkValue instead.
        /// </summary>
        private void InsertLine(IXLWorksheet worksheet, int currentRow, string[] originalColumns, int longColumnIndex, string chunkValue)
        {
            bool isNotLongColumn = longColumnIndex == -1;

            for (int columnIndex = 0; columnIndex < originalColumns.Length; columnIndex++)
            {
                if (!isNotLongColumn && columnIndex == longColumnIndex)
                {
                    worksheet.Cell(currentRow, columnIndex + 1).Value =chunkValue;
                }
                else
                {
                    worksheet.Cell(currentRow, columnIndex + 1).Value = originalColumns[columnIndex];
                }
            }
        }

        /// <summary>
        /// Greedily packs ';'-separated pieces into chunks of at most maxLength, rejoined with the
        /// delimiter. Blank pieces are dropped. With maxLength 5, "aa;bb;cc" gives "aa;bb" (2+3 is
        /// not over 5) and then "cc". If every piece is blank, the list is empty and the line
        /// writes no row.
        /// </summary>
        private List<string> GetChunksByDelimiter(string longField, int maxLength, char delimiter)
        {
            var chucks = new List<string>();
            List<string> columns = longField.Split(new[]{delimiter}).Where(t => !string.IsNullOrWhiteSpace(t)).ToList();
            string columnChunck = string.Empty;

            foreach (string column in columns)
            {
                string valueToAdd = (columnChunck.Length > 0 ? delimiter.ToString() : string.Empty) + column;
                if (columnChunck.Length + valueToAdd.Length > maxLength)
                {
                    if (columnChunck.Length > 0)
                    {
                        chucks.Add(columnChunck);
                    }
                    // A new chunk starts without a leading delimiter. An oversized piece is cut
                    // into maxLength slices: 12 characters with maxLength 5 give "abcde", "fghij",
                    // leaving "kl" to continue.
                    columnChunck = column;
                    while (columnChunck.Length > maxLength)
                    {
                        chucks.Add(columnChunck.Substring(0, maxLength));
                        columnChunck = columnChunck.Substring(maxLength);
                    }
                }
                else
                {
                    columnChunck += valueToAdd;
                }
            }

            if (columnChunck.Length > 0)
            {
                chucks.Add(columnChunck);
            }

            return chucks;
        }

        private void RemoveRequestFromProcessing(long requestId)
        {
            lock (_lockProcessingReports)
            {
                _processingReports.Remove(requestId);
            }
        }

        /// <summary>
        /// Empties and nulls the caller's snapshot only; the shared dictionary is not touched.
        /// </summary>
        private void ClearRequestList(ref List<RequestInstance> requestToFinalize)
        {
            requestToFinalize.Clear();
            requestToFinalize = null;
        }

        /// <summary>
        /// A null request means nothing was picked yet, so nothing is cancelled and nothing is
        /// logged.
        /// </summary>
        private void HandleProcessingError(RequestInstance processedPackage, Exception ex)
        {
            if (processedPackage != null)
            {
                CancelRequest(processedPackage);
                _log.ErrorFormat("Erro na thread de geração de arquivos. Solicitação {0} será cancelada. Detalhes: {1}",processedPackage.RequestId, HelperXml.FormatExceptionMsg(ex));
            }
        }

        /// <summary>
        /// Acts only on a request still in Processing: the instance becomes FinishedByError, the
        /// request Canceled, and that instance's documents are deleted. Requests in any other
        /// status are left as they are.
        /// </summary>
        private void CancelRequest(RequestInstance _processedPackage)
        {
            var currentRequest = _coldService.FindRequestById(_processedPackage.RequestId);
            if (currentRequest.RequestStatus == RequestStatus.Processing)
            {
                _coldService.UpdateRequestInstanceStatus(_processedPackage.RequestInstanceId, RequestInstanceStatus.FinishedByError);
                _coldService.UpdateRequestStatus(_processedPackage.RequestId, RequestStatus.Canceled);
                _coldService.DeleteRequestDocuments(_processedPackage.RequestInstanceId);
            }
            currentRequest = null;
        }
    }
}
