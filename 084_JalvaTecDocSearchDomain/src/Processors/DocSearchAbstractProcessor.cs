using System;
using System.Linq;
using System.Threading;
using JalvaTec.DocSearch.Domain.Configuration;
using JalvaTec.DocSearch.Domain.Helpers;
using JalvaTec.DocSearch.Domain.Service;
using JalvaTec.DocSearch.Domain.Util;
using JalvaTec.DocSearch.Domain.VO;

namespace JalvaTec.DocSearch.Domain.Processors
{
    /// <summary>
    /// Answers the pending requests of one table. Execute starts a worker that claims requests in
    /// batches, answers each through ProcessRequest and stores the answer; after ExecutionTime
    /// seconds without requests it raises IdleTimeout and ends.
    /// </summary>
    public abstract class DocSearchAbstractProcessor : IDisposable
    {
        private const int BatchSize = 10;
        private Thread _worker;
        private volatile bool _disposed;

        public event EventHandler IdleTimeout;

        public DocSearchAbstractService Service { get; set; }

        public DocSearchConfigurationItem ConfigurationItem { get; set; }

        protected DocSearchLogFactory Log => DocSearchLogFactory.Instance;

        /// <summary>Text stored as HeaderIn for the web service object given to AddRequest.</summary>
        public abstract string SerializeHeader(object header);

        /// <summary>The answer returned when a request can't be answered: values fill its fields in order.</summary>
        public abstract string GetDefaultReturn(string[] values);

        /// <summary>Calls the web service for the request and returns its answer.</summary>
        protected abstract string ProcessRequest(DocSearchRequest request);

        public virtual void Execute()
        {
            _worker = new Thread(Work) { IsBackground = true, Name = "DocSearch " + ConfigurationItem.TableName };
            _worker.Start();
        }

        private void Work()
        {
            int idleSeconds = 0;
            int executionTime = ConfigurationItem.ExecutionTime > 0 ? ConfigurationItem.ExecutionTime : 60;
            while (!_disposed)
            {
                var requests = Service.GetPendingRequests(BatchSize).ToList();
                if (requests.Count == 0)
                {
                    if (++idleSeconds >= executionTime)
                    {
                        IdleTimeout?.Invoke(this, EventArgs.Empty);
                        return;
                    }
                    Thread.Sleep(1000);
                    continue;
                }

                idleSeconds = 0;
                foreach (var request in requests)
                {
                    try
                    {
                        request.MessageOut = ProcessRequest(request);
                    }
                    catch (Exception ex)
                    {
                        Log.ErrorFormat("Erro processando a requisição {0}. Detalhes: {1}", request, ex.FormatException());
                        request.MessageOut = GetDefaultReturn(new[] { string.Empty, "000", ex.Message });
                    }
                    request.Status = DocSearchRequestStatusEnum.Finished;
                    Service.SaveRequest(request);
                }
            }
        }

        public virtual void Dispose()
        {
            _disposed = true;
        }
    }
}
