/*
 * Moves message records from .txt files in a configured folder into the TBLOGDOCMESSAGE table on a
 * worker thread. The constructor chooses the logging service, registers the database providers and
 * builds the INSERT text with the provider's parameter prefix; Start logs a version read from the
 * registry and launches Execute. Execute first waits until a connection can be opened, then loops
 * without end: it lists the folder's .txt files, inserts them in batches of up to 100 per
 * transaction, and deletes a batch's files only after its commit. A file is deleted without an
 * insert when it is empty, when its first line does not have six fields, or when a foreign key
 * rejects it. Any other error abandons the batch and leaves its remaining files on disk for the
 * next scan.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.Util.Manager;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Globalization;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using log4net;
using Type = System.Type;

namespace JalvaTec.eForms.Services.Business.LogDocument
{
    public class InsertLogDocMessageManager
    {
        /// <summary>
        /// Static and assigned only in the constructor, so all instances share the text built by
        /// the latest one.
        /// </summary>
        private static string _insertSql;

        private static ILog _log;

        /// <summary>
        /// Positions of the six fields in a message file's first line, split on ';': log document
        /// id, process id, message date, message code, status and kind, at indexes 0 to 5 in that
        /// order.
        /// </summary>
        private readonly int _logDocId = 0;

        private readonly int _processId = 1;

        private readonly int _messageDate = 2;

        private readonly int _messageCode = 3;

        private readonly int _status = 4;

        private readonly int _kind = 5;

        public InsertLogDocMessageManager()
        {
            // Both calls run before the provider is read for the prefix and before the logger is
            // fetched below.
            LogFactory.CurrentService = CurrentService.MessagesService;
            RegisterProviders.RegisterAllProviders();

            // The provider's prefix goes in front of each parameter name, so with a prefix of ':'
            // the values clause reads :LOGDOCID, :PROCESSID and so on.
            _insertSql =
                string.Format(@"INSERT INTO TBLOGDOCMESSAGE (LOGDOCID, PROCESSID, MSGDATE, MSGCODE, MSGSTATUSID, KIND) 
                                         VALUES ({0}LOGDOCID, {0}PROCESSID, {0}MSGDATE, {0}MSGCODE, {0}MSGSTATUSID, {0}KIND)", DatabaseContext.Instance.Provider.DBParameterPrefix());
            _log = LogFactory.Instance.GetLogger(LogFactory.MessagesService);
        }

        public void Start()
        {

            // Opens the key named by the domain's virtual path plus \Connector under
            // HKEY_LOCAL_MACHINE, read-only. If the key or its Version value is absent, OpenSubKey
            // or GetValue returns null and the next line throws, so Start fails before the worker
            // thread exists.
            RegistryKey location2 = Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + "\\" + "Connector", false);
            string version = location2.GetValue("Version").ToString();

            _log.Debug("Versão da Solução e-Forms: " + version);

            _log.Debug("Iniciando Messages Service");

            // Execute runs on its own thread, which is a foreground thread by default and keeps
            // the process alive; Start returns right after launching it and keeps no reference to
            // it.
            Thread thread = new Thread(Execute);

            thread.Start();
        }

        /// <summary>
        /// Only writes a log entry; nothing here signals the Execute thread.
        /// </summary>
        public void End()
        {
            _log.Debug("Finalizando Messages Service");
        }

        public void Execute()
        {
            _log.Debug("Verificando disponibilidade do banco de dados...");
            // The loop repeats while this flag is true and clears it only after a connection
            // opens, so the method stays here, retrying every 10 seconds, for as long as the
            // database cannot be reached.
            bool isConnected = true;
            while (isConnected)
            {
                try
                {
                    _log.Debug("Tentando conexão com o banco de dados...");
                    IDbConnection conn = DatabaseContext.Instance.Provider.CreateConnection();
                    DatabaseContext.Instance.Provider.OpenConnection(conn);
                    _log.Debug("Banco de dados disponível");
                    isConnected = false;
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("Banco de dados indisponível - Erro: "+ex.Message);
                    Thread.Sleep(10000);
                }
            }

            // Reused across scans. Each scan appends the folder listing, and the list is empty
            // again by then because the batch loop drains it and both error handlers clear it.
            List<string> lstFiles = new List<string>();
            while (true)
            {
                try
                {                    
                    // A missing or unreadable folder throws here and ends in the outer handler,
                    // which logs and retries after 2 seconds.
                    lstFiles.AddRange(Directory.GetFiles(RegConfig.Instance.SaveLogDocMessageFolder, "*.txt"));

                    if (lstFiles.Count == 0)
                    {
                        // No files: wait 10 seconds before listing the folder again.
                        Thread.Sleep(10000);
                        continue;
                    }
                    while (lstFiles.Count > 0)
                    {
                        List<string> lstSubFile = new List<string>();
                        // Takes at most 100 files off the front: with 250 files queued, the
                        // batches hold 100, 100 and 50.
                        int count = lstFiles.Count > 100 ? 100 : lstFiles.Count;
                        lstSubFile = lstFiles.GetRange(0, count);
                        lstFiles.RemoveRange(0, count);

                        using (IDbConnection conn = DatabaseContext.Instance.Provider.CreateConnection())
                        {
                            DatabaseContext.Instance.Provider.OpenConnection(conn);
                            // One transaction covers the whole batch, and its inserts are
                            // committed together only after the last file.
                            IDbTransaction tran = DatabaseContext.Instance.Provider.BeginTransaction(conn);
                            // These hold the last file that passed the format checks, with its
                            // ids, so the batch error log can name it; they keep an earlier file's
                            // values if a later file fails before reaching the assignments below.
                            string file = string.Empty;
                            long processId = 0, logDocId = 0;
                            try
                            {
                                foreach (string filename in lstSubFile)
                                {
                                    uIO.IsOpen(filename);
                                    // Only the first line is used; any further lines are ignored.
                                    string[] lines = File.ReadAllLines(filename);
                                    // An empty file is deleted at once, outside the transaction,
                                    // and skipped.
                                    if (lines.Length == 0)
                                    {
                                        _log.ErrorFormat("Arquivo {0} está vazio e será excluído.", filename);
                                        uIO.DeleteFile(filename);
                                        continue;
                                    }

                                    string[] values = lines[0].Split(';');
                                    // A first line without exactly six ';'-separated fields is
                                    // deleted and skipped; six values followed by a trailing ';'
                                    // split into seven and are rejected too.
                                    if (values.Length != 6)
                                    {
                                        _log.ErrorFormat("Arquivo {0} está com conteúdo fora do padrão de arquivo de mensagem e será excluído. Conteúdo: \"{1}\"", filename, lines[0]);                                        
                                        uIO.DeleteFile(filename);
                                        continue;
                                    }

                                    file = filename;
                                    // A non-numeric id throws FormatException here, which escapes
                                    // to the batch handler and abandons the rest of the batch.
                                    processId = Convert.ToInt64(values[_processId]);
                                    logDocId = Convert.ToInt64(values[_logDocId]);
                                    _log.DebugFormat("Inserindo mensagem do arquivo {0} para o processo {1} e documentid {2}", filename, processId, logDocId);

                                    DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

                                    parameters.Add("LOGDOCID", logDocId);
                                    parameters.Add("PROCESSID", processId);
                                    // The date needs exactly five fractional digits, for example
                                    // 14:05:09.12345. On Oracle, binding it as Timestamp keeps the fraction;
                                    // the other providers bind it in their own parameter type.
                                    DateTime msgDate = DateTime.ParseExact(values[_messageDate], "dd/MM/yyyy HH:mm:ss.fffff",
                                            CultureInfo.InvariantCulture);
                                    // ParseExact above throws FormatException for any other
                                    // pattern, such as a fraction of three digits, and that
                                    // abandons the batch like a bad id.
                                    if (DatabaseContext.Instance.Provider is JalvaTec.Core.DAL.Oracle.OracleProvider)
                                    {
                                        OracleParameter msgDateParam = new OracleParameter(":MSGDATE", msgDate);
                                        msgDateParam.OracleType = OracleType.Timestamp;
                                        parameters.Add(msgDateParam);
                                    }
                                    else
                                        parameters.Add("MSGDATE", msgDate);
                                    // Code, status and kind are parsed as Int16; a value outside
                                    // -32768 to 32767 throws OverflowException and abandons the
                                    // batch.
                                    parameters.Add("MSGCODE", Convert.ToInt16(values[_messageCode]));
                                    parameters.Add("MSGSTATUSID", Convert.ToInt16(values[_status]));
                                    parameters.Add("KIND", Convert.ToInt16(values[_kind]));

                                    try
                                    {
                                        DataBaseHelper.ExecuteNonQuery(conn, tran, CommandType.Text, _insertSql, parameters, false);
                                    }
                                    catch (Exception ex)
                                    {
                                        // ORA-02291 (MariaDB: "a foreign key constraint fails") means the
                                        // parent key was not found. Only that file is dropped and the batch
                                        // goes on; any other error aborts the batch.
                                        if (ex.Message.ToLower().IndexOf("ora-02291", System.StringComparison.Ordinal) > -1
                                            || ex.Message.ToLower().IndexOf("a foreign key constraint fails", System.StringComparison.Ordinal) > -1)
                                        {
                                            _log.ErrorFormat("Erro inserindo mensagem do arquivo {0}, o arquivo será excluído. Conteúdo do arquivo: \"{1}\" - \nDetalhes do erro: {2}", filename, lines[0], HelperXml.FormatExceptionMsg(ex));
                                            uIO.DeleteFile(filename);
                                            // No row was written for this file, and continue moves
                                            // on to the next file of the same batch and
                                            // transaction.
                                            continue;
                                        }
                                        // Rethrown to the batch handler below, so no further file
                                        // of this batch is inserted and the commit is not reached.
                                        throw ex;
                                    }                                    
                                }
                                // The commit comes before any of the batch's files are deleted, so
                                // a failure earlier leaves them on disk to be read again on the
                                // next scan.
                                DatabaseContext.Instance.Provider.CommitTransaction(tran);
                                // Files already deleted as empty, malformed or foreign-key rejects
                                // are skipped by the Exists check.
                                foreach (string sfile in lstSubFile)
                                    if(File.Exists(sfile))
                                        uIO.DeleteFile(sfile);
                            }
                            catch (Exception e)
                            {
                                // Drops the files queued for later batches, which also ends the
                                // batch loop; the next scan lists those files again from the
                                // folder.
                                lstFiles.Clear();
                                _log.ErrorFormat("Erro inserindo mensagem do arquivo {0} para o processo {1} e documentid {2} - Detalhes: {3}", file, processId, logDocId, HelperXml.FormatExceptionMsg(e));
                                // Waits 2 seconds before the next scan.
                                Thread.Sleep(2000);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Same recovery as the batch handler: clear the queue, log, wait 2 seconds and
                    // scan again.
                    lstFiles.Clear();
                    _log.ErrorFormat("Erro no processamento do servço de mensagens - Detalhes: {0}", HelperXml.FormatExceptionMsg(ex));
                    Thread.Sleep(2000);
                }
            }
        }
    }
}
