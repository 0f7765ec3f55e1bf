/*
 * Runs the controlled-printing way processing as a polling loop. Start launches a background
 * thread that runs Execute, which repeatedly asks the way service to fill a dictionary of pending
 * documents grouped by way id. Each non-empty batch goes to ProcessDocuments, which builds and
 * caches one WayManagerData per way id the first time it appears. It then queues one
 * ProcessWayDocuments per way on the thread pool and blocks until all of them finish. That wait
 * keeps a way's shared WayDocumentData from being used by two work items at once. Errors are
 * logged, and the loop sleeps three seconds before polling again.
 */
using System;
using System.Collections.Generic;
 
using JalvaTec.eForms.VO.Connection.OutputConnection;

using log4net;
using JalvaTec.Core.Threading;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Util.Log;

namespace JalvaTec.Services.Business.Way
{
    public class WayProcessManager
    {
        #region Fields

        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.WayLog);
        /// <summary>
        /// Per-way cache of connection configuration and field holders; entries are added once and
        /// kept for the life of the manager.
        /// </summary>
        private IDictionary<long, WayManagerData> _ways;
        private System.Threading.Thread _seekThread;
        private SmartThreadPool pool;

        private IOutputConnectionService outConnectionService;
        private IWayProcessService wayService;

        #endregion

        #region Constructors

        public WayProcessManager()
        {
            LogFactory.CurrentService = CurrentService.TIC_WayThread;
            _ways = new Dictionary<long, WayManagerData>();
            pool = new SmartThreadPool(1000, 10, 1, "TIC");

            outConnectionService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
            wayService = (IWayProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.WayProcess);
        }

        #endregion

        #region Methods

        public void Start()
        {
            _seekThread = new System.Threading.Thread(new System.Threading.ThreadStart(Execute));
            _seekThread.IsBackground = true;
            _seekThread.Name = "TDI";
            _seekThread.Start();
        }

        /// <summary>
        /// Aborts the polling thread without waiting for it; calling Stop again, or before Start,
        /// does nothing.
        /// </summary>
        public void Stop()
        {
            if(_seekThread!=null)
            {
                _seekThread.Abort();
                _seekThread = null;
            }
        }

        public void Execute()
        {
            // One dictionary is reused for every pass and emptied before each query; the per-way
            // lists it held stay with their work items.
            IDictionary<long, List<WayDocumentVO>> documents = new Dictionary<long, List<WayDocumentVO>>();
            IWayProcessService wayService = (IWayProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.WayProcess);

            while(true)
            {
                try
                {
                    documents.Clear();
                    wayService.FindWayDocuments(documents);

                    // An empty poll waits 3000 ms before asking again.
                    if (documents.Count == 0)
                        System.Threading.Thread.Sleep(3000);
                    else
                        ProcessDocuments(documents);
                }
                catch(Exception ex)
                {
                    _log.ErrorFormat("Ocorreu um erro inesperado: {0}", ex.Message);
                    System.Threading.Thread.Sleep(3000);
                }
            }
        }

        private void ProcessDocuments(IDictionary<long, List<WayDocumentVO>> documents)
        {
            foreach(long wayId in documents.Keys)
            {
                WayManagerData wmd;
                // On first sight of a way id, the connection is loaded, its SQL is prepared and
                // its field holder is built, in that order, since the holder reads the
                // connection's field list.
                if(!_ways.TryGetValue(wayId, out wmd))
                {
                    wmd = new WayManagerData();
                    wmd.WayConnection = outConnectionService.FindWayConnectionByCode(wayId);
                    wayService.MountAllSQLData(wmd.WayConnection);
                    wmd.WayDocument = new WayDocumentData(wmd.WayConnection);
                    _ways[wayId] = wmd;
                }

                ProcessWayDocuments pwd = new ProcessWayDocuments(this, wmd);

                List<WayDocumentVO> docs = documents[wayId];
                // The way's document list becomes the state object that
                // ProcessWayDocuments.Execute casts back to a list.
                pool.QueueWorkItem(new WorkItemCallback(pwd.Execute), docs);
            }

            // Blocks until every queued way finishes, so the next poll cannot reuse a cached
            // WayDocumentData while it is still in use.
            pool.WaitForIdle();
        }

        #endregion
    }
}
