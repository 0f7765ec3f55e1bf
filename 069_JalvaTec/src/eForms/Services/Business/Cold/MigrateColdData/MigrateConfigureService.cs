/*
 * Reads Cold source rows in OID windows on several worker threads and turns them into lots on a
 * shared queue that callers drain with Dequeue. The constructor prepares the threads and resets
 * the shared state, and Start runs them. Each worker takes the next 100-OID window from GetFilter,
 * loads documents and their events, splits them into lots of up to 50 documents and enqueues them.
 * Dequeue returns null when the queue is empty at that moment, and FinishedRegisters turns true
 * when the last worker exits without a stop request. The queue, window counter, worker count and
 * thread list are static, so every instance shares them.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Services.DAO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;

namespace JalvaTec.eForms.Services.Business.Cold.MigrateColdData
{
    public class MigrateFindRegistersService
    {
        private static object _lock = new object();
        private static object _lockConsult = new object();
        private static List<Thread> _threads;
        private int _qtdRegistersMemory;
        /// <summary>
        /// Last OID handed out; it starts one below the filter's MinOID so the first window begins
        /// exactly at MinOID.
        /// </summary>
        private static long _minValue;
        /// <summary>
        /// Number of workers still inside ConsultRegisters; it is decremented atomically so exactly
        /// one worker sees it reach zero.
        /// </summary>
        private static int _activeThreads;
        public static Queue<MigrateLotVO> RegistersQueue { get; set; }
        public static bool FinishedThreads
        {
            get { return !_threads.Exists(x => x.IsAlive); }
        }
        public static bool FinishedRegisters { get; set; }
        public MigrateFilterVO Filter { get; set; }
        public IProvider SourceProvider { get; set; }
        public JalvaTec.Util.IProgressBarAndLogObserver Observer { get; set; }


        /// <summary>
        /// Uses the same lock as the enqueue step, so each lot is handed out to one caller only.
        /// </summary>
        public static MigrateLotVO Dequeue()
        {
            lock (_lock)
            {
                if (RegistersQueue.Count > 0)
                    return RegistersQueue.Dequeue();

                return null;
            }
        }

        public MigrateFindRegistersService(IProvider sourceProvider, MigrateFilterVO filter, JalvaTec.Util.IProgressBarAndLogObserver observer, int threadConsult)
        {
            RegistersQueue = new Queue<MigrateLotVO>();
            Filter = filter;
            Observer = observer;
            SourceProvider = sourceProvider;
            _minValue = filter.MinOID - 1;
            // Up to four lots per query thread may wait in the queue before workers pause.
            _qtdRegistersMemory = threadConsult * 4;
            _activeThreads = threadConsult;
            FinishedRegisters = false;

            //Tarefas
            _threads = new List<Thread>();

            //Inicializa as threads de consulta
            for (int i = 1; i <= threadConsult; i++)
            {
                var thread = new Thread(new ThreadStart(ConsultRegisters));
                thread.Name = string.Format("ConsultaRegistros{0}", i);

                _threads.Add(thread);
            }
        }

        public void Start()
        {
            _threads.ForEach(x => x.Start());
        }



        /// <summary>
        /// Hands out consecutive 100-OID windows under _lockConsult. Example: with MinOID 1,
        /// successive calls return 1–100, 101–200, then 201–300.
        /// </summary>
        private MigrateFilterVO GetFilter()
        {
            lock (_lockConsult)
            {
                var filter = new MigrateFilterVO();

                _minValue = _minValue + 1;
                filter.MinOID = _minValue;

                _minValue = _minValue + 99;
                filter.MaxOID = _minValue;

                return filter;
            }
        }

        public void ConsultRegisters()
        {

            string threadname = Thread.CurrentThread.Name;
            MigrateFilterVO filter = GetFilter();

            // A window starting beyond the job's MaxOID ends the loop, and the last window is
            // capped with Math.Min below. Example: MaxOID 250 gives a final query for 201–250, and
            // the next window, starting at 301, stops the worker.
            while (filter.MinOID <= Filter.MaxOID)
            {
                if (Observer.Stop)
                {
                    break;
                }

                //Espera a rotina de migração consumir alguns registros, assim a memória não ficará cheia de dados
                if (RegistersQueue.Count >= this._qtdRegistersMemory)
                {
                    // When the queue is full the worker sleeps for a second and retries the same
                    // window, so no OIDs are skipped.
                    Thread.Sleep(1000);
                    continue;
                }

                Observer.AppendLog(string.Format("{0} - Pesquisando do Id: {1} ao Id: {2}...", threadname, filter.MinOID, filter.MaxOID));

                //Nota: Buscando a partir do OID da NFe, poderímanos ter problemas com a ordem dos registros dos eventos no lote enviado.
                DataSet dataRegisters, dataEvents;
                using (var oConn = SourceProvider.CreateConnection())
                {
                    IColdDAO coldDAO = (IColdDAO)SourceProvider.GetDAO(DAOConst.ColdDAO, oConn);
                    coldDAO.DBProvider = SourceProvider;

                    // The "ASC" argument goes with the lot bounds below, which take MinOID and
                    // MaxOID from the first and last register.
                    dataRegisters = coldDAO.GetColdRegisters(Filter.TableName, filter.MinOID, Math.Min(filter.MaxOID, Filter.MaxOID), Filter.Cnpj, "ASC");
                    dataEvents = coldDAO.GetColdEventsRegisters(Filter.TableName, filter.MinOID, Math.Min(filter.MaxOID, Filter.MaxOID));
                }

                //Quantidade de registros
                int totalRegisters = dataRegisters.Tables[0].Rows.Count;
                Observer.AppendLog(string.Format("{0} - {1} registros encontrados, enfileirando a inserção no Cold de destino...", threadname, totalRegisters));

                List<MigrateDataVO> listRegisters = new List<MigrateDataVO>();
                foreach (DataRow row in dataRegisters.Tables[0].Rows)
                {
                    //Busca os eventos relacionados ao documento
                    long oid = Convert.ToInt64(row["OID"]);
                    // Events are matched to their document by OID within the event set loaded for
                    // the same window.
                    DataRow[] eventRows = dataEvents.Tables[0].Select(string.Format("OID = {0}", oid));

                    MigrateDataVO regVO = new MigrateDataVO();
                    regVO.Document = row;
                    regVO.Oid = oid;

                    if (eventRows != null && eventRows.Length > 0)
                        regVO.Events.AddRange(eventRows);

                    listRegisters.Add(regVO);
                }

                //Gerando Lotes
                while (listRegisters.Count > 0)
                {
                    var lot = new MigrateLotVO();
                    lot.Cnpj = Filter.Cnpj;
                    // Lots hold at most 50 documents, so 120 documents become lots of 50, 50 and
                    // 20.
                    lot.Registers = listRegisters.Take(50).ToList();
                    lot.MinOID = lot.Registers.First().Oid;
                    lot.MaxOID = lot.Registers.Last().Oid;

                    //Removendo os registros da lista dos registros
                    lot.Registers.ForEach(x => listRegisters.Remove(x));

                    lock (_lock)
                    {
                        RegistersQueue.Enqueue(lot);
                    }
                }

                filter = GetFilter();
            }

            // Only the last worker to exit marks the registers as finished, and only when no stop
            // was requested.
            if (Interlocked.Decrement(ref _activeThreads) == 0 && !Observer.Stop)
                FinishedRegisters = true;
        }
    }

    public class MigrateLotVO
    {
        public long MinOID { get; set; }
        public long MaxOID { get; set; }
        public string Cnpj { get; set; }
        public List<MigrateDataVO> Registers { get; set; }

        /// <summary>
        /// Counts each document plus its events; two documents with 3 and 0 events give 4 + 1 = 5.
        /// </summary>
        public int TotalRegisters
        {
            get { return Registers.Sum(x => x.Events.Count + 1); }
        }

        public MigrateLotVO()
        {
            Registers = new List<MigrateDataVO>();
        }
    }

    public class MigrateFilterVO
    {
        public long MinOID { get; set; }
        public long MaxOID { get; set; }
        public string TableName { get; set; }
        public string Cnpj { get; set; }

        public MigrateFilterVO()
        {
            MinOID = -1;
            MaxOID = -1;
        }
    }
}
