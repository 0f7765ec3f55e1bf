/*
 * Runs a pool of worker threads that take lots of records queued by MigrateFindRegistersService
 * and insert them, with their event rows, into the destination table, then mark each finished lot
 * as imported in the source. The constructor creates the named threads, Start launches them, and
 * callers poll FinishedThreads to learn when every worker has exited. Each worker handles one lot
 * per destination connection and transaction. PopulateParameters fills the document row, deriving
 * some columns from the parsed XML, and PopulatePamatersEvent fills each event row, linked to its
 * document by the new id. The shared Observer supplies the Stop flag checked throughout and
 * receives log lines and progress increments.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.Services.DAO;
using JalvaTec.Util;
using System.Text.RegularExpressions;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.Services.Business.Cold.MigrateColdData
{
    public class MigrateInsertRegistersService
    {
        /// <summary>
        /// Worker threads built once in the constructor; they all run ProcessInsert and share this
        /// instance's Config, providers and Observer.
        /// </summary>
        private List<Thread> _threads;

        public IProgressBarAndLogObserver Observer { get; set; }

        public IProvider SourceProvider { get; set; }

        public IProvider DestProvider { get; set; }

        public MigrateConfigVO Config { get; set; }

        /// <summary>
        /// threadsInsert sets the worker count, and the threads are named Insert1, Insert2 and so
        /// on, which prefixes their log lines. A count of zero or less creates no threads, so Start
        /// does nothing and FinishedThreads is true at once.
        /// </summary>
        public MigrateInsertRegistersService(MigrateConfigVO config, IProgressBarAndLogObserver observer, IProvider source, IProvider dest, int threadsInsert)
        {
            Config = config;
            Observer = observer;
            SourceProvider = source;
            DestProvider = dest;
            _threads = new List<Thread>();

            for (int i = 1; i <= threadsInsert; i++)
            {
                var threadInsert = new Thread(ProcessInsert);
                threadInsert.Name = string.Format("Insert{0}", i);
                _threads.Add(threadInsert);
            }
        }

        public bool FinishedThreads
        {
            get
            {
                // Threads that have not been started also report IsAlive as false, so this is only
                // meaningful after Start has been called.
                return !this._threads.Exists(x => x.IsAlive);
            }
        }

        public void Start()
        {
            _threads.ForEach(x => x.Start());
        }

        /// <summary>
        /// Worker loop run by each thread: it dequeues a lot and inserts it in one destination
        /// transaction. When the queue is empty it waits for more work, and it ends on Stop, after
        /// enough empty polls, or on the first exception.
        /// </summary>
        public void ProcessInsert()
        {
            try
            {
                // Counts empty polls made after the finder threads have finished. It is never
                // reset, so the 100 polls need not be consecutive.
                int count = 0;
                var currentThread = Thread.CurrentThread.Name;

                while (!Observer.Stop)
                {
                    // Shared static queue filled by the finder service; null means no lot is ready
                    // yet.
                    MigrateLotVO lot = MigrateFindRegistersService.Dequeue();

                    if (lot != null)
                    {
                        Observer.AppendLog(string.Format("{0} - Processando inserção de documentos do lot com {1} registros", currentThread, lot.TotalRegisters));

                        // Each lot gets its own destination connection and a single transaction,
                        // so a lot is committed or discarded as a whole.
                        using (IDbConnection connection = DestProvider.CreateConnection(null))
                        {
                            DestProvider.OpenConnection(connection);

                            IDbTransaction transaction = DestProvider.BeginTransaction(connection);

                            IColdDAO dao = (IColdDAO)DestProvider.GetDAO(DAOConst.ColdDAO, connection, transaction);

                            dao.DBProvider = DestProvider;

                            // Stop is checked before each register so a stop request ends the lot
                            // quickly; the Rollback further down then discards the rows already
                            // inserted.
                            foreach (var register in lot.Registers)
                            {
                                if (Observer.Stop) break;

                                // DOCSEQUENCE must parse as a 16-bit number. A non-numeric value,
                                // or one above 32767, throws here and ends this worker through the
                                // outer catch.
                                short docSequence = Convert.ToInt16(register.Document["DOCSEQUENCE"].ToString());
                                string accessKey = register.Document["IDE_ID"].ToString();

                                Observer.AppendLog(currentThread + " - Iniciando inserção da Chave " + accessKey);

                                // A document already in the destination with the same key and
                                // sequence is skipped but still counted on the progress bar, so
                                // rerunning a lot does not duplicate rows.
                                if (dao.AccessKeyExists(accessKey, Config.DestTable, docSequence))
                                {
                                    Observer.IncrementProgressBarValue();
                                    continue;                                    
                                }

                                // CreateInsertSql fills param with the parameter list for
                                // SourceFields, and PopulateParameters then sets values by
                                // position, so the parameter order must match SourceFields.
                                DataBaseParameters param = new DataBaseParameters(DestProvider);
                                var query = DataBaseHelper.CreateInsertSql(Config.DestTable, Config.SourceFields, param, DestProvider.DBParameterPrefix());
                                //Popula parâmetros principais
                                PopulateParameters(register.Document, param, docSequence);

                                // The new document's id, read back after the insert and written
                                // into the OID column of its event rows.
                                long id = -1;

                                if (connection is System.Data.OracleClient.OracleConnection)
                                {

                                    using (IDbCommand cmd = DataBaseHelper.PreparaCommand(connection, transaction, query))
                                    {
                                        DataBaseHelper.ExecutePrepared(cmd, param);
                                        // Reads the current value of the sequence named after the
                                        // table, e.g. DestTable DOCS gives SEQ_DOCS.CURRVAL, in
                                        // the same session and transaction that did the insert.
                                        id = long.Parse(DataBaseHelper.ExecuteScalar(connection, transaction, CommandType.Text, "SELECT SEQ_" + Config.DestTable + ".CURRVAL FROM DUAL").ToString());
                                    }
                                }
                                else if (connection is IBM.Data.Informix.IfxConnection)
                                {

                                    using (IDbCommand cmd = DataBaseHelper.PreparaCommand(connection, transaction, query))
                                    {
                                        DataBaseHelper.ExecutePrepared(cmd, param);
                                        // Here the id is the last SERIAL8 value generated by this
                                        // session, read in the same transaction right after the insert.
                                        id = long.Parse(DataBaseHelper.ExecuteScalar(connection, transaction, CommandType.Text, "SELECT DBINFO('serial8') FROM systables WHERE tabid = 1").ToString());

                                    }
                                }
                                else
                                {
                                    // For other providers, the helper runs the insert and returns
                                    // the generated id in one call.
                                    using (IDbCommand cmd = DataBaseHelper.PreparaCommand(connection, transaction, query))
                                    {
                                        id = DataBaseHelper.ExecutePreparedReturnId(cmd, param);

                                    }
                                }

                                if (register.Events.Count > 0)
                                {
                                    // Popula parâmetros dos eventos
                                    foreach (DataRow eventItem in register.Events)
                                    {
                                        if (Observer.Stop)  break;

                                        DataBaseParameters paramEvent = new DataBaseParameters(DestProvider);
                                        // Event rows go to the table named DestTable plus "_EVT",
                                        // with columns taken from EventsFields.
                                        var queryEvent = DataBaseHelper.CreateInsertSql(Config.DestTable + "_EVT", Config.EventsFields, paramEvent, DestProvider.DBParameterPrefix());

                                        PopulatePamatersEvent(eventItem, paramEvent, id);
                                        
                                        using (IDbCommand cmdEvent = DataBaseHelper.PreparaCommand(connection, transaction, queryEvent))
                                            DataBaseHelper.ExecutePrepared(cmdEvent, paramEvent);
                                    }
                                }

                                Observer.IncrementProgressBarValue();
                                Observer.AppendLog(currentThread + " -  Fim da inserção da chave " + accessKey);
                            }

                            // Commits only when no stop arrived during the lot. Only after the
                            // commit are the source rows flagged, so a rolled-back lot stays
                            // unflagged.
                            if (!Observer.Stop)
                            {
                                DestProvider.CommitTransaction(transaction);

                                // The source is updated through a separate connection with no
                                // transaction, after the destination commit. A failure here leaves
                                // the destination rows committed but the lot unflagged.
                                using (IDbConnection connection2 = SourceProvider.CreateConnection(null))
                                {
                                    IColdDAO sourceDAO = (IColdDAO)SourceProvider.GetDAO(DAOConst.ColdDAO, connection2);

                                    sourceDAO.DBProvider = SourceProvider;

                                    // The flag covers the lot's OID range, MinOID to MaxOID, for
                                    // its Cnpj value, in both the document table and its _EVT
                                    // table.
                                    sourceDAO.SetColdImportedFlag(Config.SourceTable, lot.MinOID, lot.MaxOID, lot.Cnpj);
                                    sourceDAO.SetColdImportedFlag(Config.SourceTable + "_EVT", lot.MinOID, lot.MaxOID, lot.Cnpj);
                                }
                            }
                            else transaction.Rollback();
                        }


                        Observer.AppendLog(string.Format("{0} - Finalizada inserção de documentos do lot com {1} registros", currentThread, lot.TotalRegisters));
                    }
                    else
                    {
                        // Once the finder threads have all ended, an empty queue is polled up to
                        // 100 times with 3-second pauses, roughly 99 × 3 = 297 seconds, before the
                        // worker gives up. While finders still run, it sleeps 1 second between
                        // polls.
                        if (MigrateFindRegistersService.FinishedThreads)
                        {
                            count++;
                            if (count == 100) break;
                            Thread.Sleep(1000 * 3);
                        }
                        else Thread.Sleep(1000);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including those rethrown by PopulateParameters, is logged and
                // ends this worker's loop. The lot being processed is then neither committed nor
                // flagged.
                Observer.AppendLog("Erro na inserção de registros. Detalhes: " + ex.Message);
            }
        }

        /// <summary>
        /// Sets one parameter value for each SourceFields entry. The first matching branch wins;
        /// fields with no special rule copy the source column as is.
        /// </summary>
        private void PopulateParameters(DataRow register, DataBaseParameters parameters, short docSequence)
        {
            string currentField = string.Empty;

            try
            {
                string xml = string.Empty;
                var currentThread = Thread.CurrentThread.Name;

                // XML is read only for sequence 1 and only for the three document types. Otherwise
                // xml stays empty, parsing fails silently, doc remains null, and every XML-derived
                // field below becomes DBNull, or "0" for DEST_CNPJ.
                if (docSequence == 1)
                {
                    switch (Config.Type)
                    {
                        case MigrateDocumentType.NFe:
                            xml = register["XML_NFE"].ToString().DeCompress().RemoveNamespaceFromXml();
                            break;

                        case MigrateDocumentType.CTe:
                            xml = register["XML_CTE"].ToString().DeCompress().RemoveNamespaceFromXml();
                            break;

                        case MigrateDocumentType.MDFe:
                            xml = register["XML_MDFE"].ToString().DeCompress().RemoveNamespaceFromXml();
                            break;
                    }
                }

                System.Xml.Linq.XDocument doc = null;

                // The XML is parsed when the config asks for it, or when DEST_CNPJ is a target
                // field and the source value is blank, so that the CNPJ can be filled from the
                // dest element.
                if (Config.NeedParseXml || (Config.SourceFields.Contains("DEST_CNPJ") && string.IsNullOrWhiteSpace(register["DEST_CNPJ"].ToString())))
                {
                    try
                    {
                        // A parse failure is swallowed; a null doc makes the ?. chains below yield
                        // null instead of throwing.
                        doc = System.Xml.Linq.XDocument.Parse(xml);
                    }
                    catch { }
                }

                // Index i addresses both SourceFields and the parameters, which relies on the
                // ordering set up by CreateInsertSql.
                for (int i = 0; i < Config.SourceFields.Count; i++)
                {
                    string field = Config.SourceFields[i];
                    currentField = field;
                    if (field == "TRANSP_IE" && Config.AddTranspIE)
                    {
                        string value = doc?.FindElement("transporta")?.FindChild("IE").ValueOrDefault();
                        parameters[i].Value = (!string.IsNullOrEmpty(value) ? value : (object)DBNull.Value);
                    }
                    else if (field == "DEST_CPF" && Config.AddDestCPF)
                    {
                        string value = (doc?.FindElement("dest")?.FindChild("CPF").ValueOrDefault()).FormatCPF();
                        parameters[i].Value = (!string.IsNullOrEmpty(value) ? value : (object)DBNull.Value);
                    }
                    else if (field == "LEGADO")
                    {
                        // Every migrated row is marked as legacy with the value 1, whatever the
                        // source holds.
                        parameters[i].Value = 1;
                    }
                    else if (Config.Compact && (field == "XML_AUT" || field == "XML_CANC" || field == "XML_NFE" || field == "XML_CTE" || field == "XML_MDFE" || field == "XML_DADOSADIC" || field == "DOC_NFE" || field == "DOC_CTE" || field == "DOC_MDFE" || field == "EXTRADOCS") && !register.IsNull(field))
                    {
                        // With Compact on, non-null XML and document columns are stored
                        // compressed. Null ones fall through to the final else and are copied as
                        // null.
                        parameters[i].Value = register[field].ToString().Compress();
                    }
                    else if (field == "TOTAL_ICMSTOT_VNF" && Config.AddTotalIcmstotVnf)
                    {
                        string value = doc?.FindElement("ICMSTot")?.FindChild("vNF").ValueOrDefault();
                        parameters[i].Value = (!string.IsNullOrEmpty(value) ? value : (object)DBNull.Value);
                    }
                    else if (field == "VPREST_VTPREST")
                    {
                        // Finds each "VPREST_VTPREST) /V(" marker in DOC_CTE and captures the text
                        // up to the next ")". For example, "VPREST_VTPREST) /V(150.00)" gives
                        // VALOR "150.00".
                        Regex regexPattern = new Regex(@"(VPREST_VTPREST\)\s/V\()(?<VALOR>[^\)]*)");
                        MatchCollection matches = regexPattern.Matches(register["DOC_CTE"].ToString());
                        double count = 0;
                        foreach (Match m in matches)
                        {
                            count = Convert.ToDouble(m.Groups["VALOR"].ToString());
                        }
                        parameters[i].Value = count;
                    }
                    else if (field == "EMIT_XNOME" && Config.AddEmitXnome)
                    {
                        string value = doc?.FindElement("emit")?.FindChild("xNome").ValueOrDefault();
                        parameters[i].Value = (!string.IsNullOrEmpty(value) ? value : (object)DBNull.Value);
                    }
                    else if (field == "IDE_NATOP" && Config.AddIdeNatOp)
                    {
                        string value = doc?.FindElement("ide")?.FindChild("natOp").ValueOrDefault();
                        parameters[i].Value = (!string.IsNullOrEmpty(value) ? value : (object)DBNull.Value);
                    }
                    else if (field == "DEST_XNOME" && Config.AddDestXnome)
                    {
                        string value = doc?.FindElement("dest")?.FindChild("xNome").ValueOrDefault();
                        parameters[i].Value = (!string.IsNullOrEmpty(value) ? value : (object)DBNull.Value);
                    }
                    else if ((field == "DEST_CNPJ" && Config.AddDestCnpj) || (field == "DEST_CNPJ" && string.IsNullOrWhiteSpace(register[field].ToString())))
                    {
                        string value = doc?.FindElement("dest")?.FindChild("CNPJ").ValueOrDefault();
                        // A CNPJ missing from the XML is stored as the string "0"; a present one
                        // is formatted by FormatCNPJ.
                        parameters[i].Value = string.IsNullOrEmpty(value) ? "0" : value.FormatCNPJ();
                    }
                    else if (field == "TOTAL_ICMSTOT_IPI" && Config.AddTotalIcmstotIpi)
                    {
                        string value = doc?.FindElement("ICMSTot")?.FindChild("vIPI").ValueOrDefault();
                        parameters[i].Value = (!string.IsNullOrEmpty(value) ? value : (object)DBNull.Value);
                    }
                    else if (field == "TOTAL_ICMSTOT_PIS" && Config.AddTotalIcmstotPis)
                    {
                        string value = doc?.FindElement("ICMSTot")?.FindChild("vPIS").ValueOrDefault();
                        parameters[i].Value = (!string.IsNullOrEmpty(value) ? value : (object)DBNull.Value);
                    }
                    else if (field == "TOTAL_ICMSTOT_COFINS" && Config.AddTotalIcmstotCofins)
                    {
                        string value = doc?.FindElement("ICMSTot")?.FindChild("vCOFINS").ValueOrDefault();
                        parameters[i].Value = (!string.IsNullOrEmpty(value) ? value : (object)DBNull.Value);
                    }
                    else if (field == "TOTAL_ISSQNTOT_VBC" && Config.AddTotalIssqnTotVbc)
                    {
                        string value = doc?.FindElement("ISSQNtot")?.FindChild("vBC").ValueOrDefault();
                        parameters[i].Value = (!string.IsNullOrEmpty(value) ? value : (object)DBNull.Value);
                    }
                    else if (field == "COMPRA_XPED" && Config.AddCompraXPed)
                    {
                        string value = doc?.FindElement("compra")?.FindChild("xPed").ValueOrDefault();
                        parameters[i].Value = (!string.IsNullOrEmpty(value) ? value : (object)DBNull.Value);
                    }
                    else if (field == "MASCARAID")
                    {
                        // MASCARAID is normalised to upper case.
                        parameters[i].Value = register[field].ToString().ToUpper();
                    }
                    else parameters[i].Value = register[field];
                }
            }
            catch (Exception ex)
            {
                // Logs the field that failed, then rethrows so that ProcessInsert stops processing
                // the lot.
                Observer.AppendLog("Erro no campo " + currentField);
                throw ex;
            }

        }


        /// <summary>
        /// Fills one event row by position in EventsFields. OID takes the parent document id,
        /// LEGADO is fixed at 1, and XML_PROCEVENTO is compressed when Compact is on.
        /// </summary>
        private void PopulatePamatersEvent(DataRow register, DataBaseParameters parameters, long id)
        {
            for (int i = 0; i < Config.EventsFields.Count; i++)
            {
                string field = Config.EventsFields[i];
                if (field == "OID")
                    parameters[i].Value = id;
                else if (field == "LEGADO")
                    parameters[i].Value = 1;
                else if (Config.Compact && field == "XML_PROCEVENTO")
                    parameters[i].Value = register[field].ToString().Compress();
                else
                    parameters[i].Value = register[field];
            }
        }
    }
}
