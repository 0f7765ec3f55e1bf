using System;
using System.Collections.Generic;
using System.Threading;
using JalvaTec.DocSearch.Domain.Util;
using JalvaTec.DocSearch.Domain.VO;

namespace JalvaTec.DocSearch.Domain.Repository
{
    /// <summary>
    /// Storage of the requests of one table (062 has the NHibernate one).
    /// </summary>
    public abstract class DocSearchAbstractRepository
    {
        protected DocSearchAbstractRepository(RepositoryContext context)
        {
            Context = context;
        }

        public RepositoryContext Context { get; private set; }

        /// <summary>True when a connection to the database can be opened.</summary>
        protected abstract bool TryConnection();

        public abstract void ResetProcessingRequests();

        public abstract bool CheckForNewRequests();

        public abstract IEnumerable<DocSearchRequest> GetPendingRequests(int recordsCount);

        public abstract void SaveRequest(DocSearchRequest request);

        public abstract DocSearchRequest GetRequest(long protocolID);

        public abstract void DeleteRequest(DocSearchRequest request);

        /// <summary>
        /// Blocks until the database answers again, trying every 10 seconds.
        /// </summary>
        public virtual void WaitConnection()
        {
            while (!TryConnection())
            {
                DocSearchLogFactory.Instance.ErrorFormat("Sem conexão com o banco de dados da tabela {0}. Nova tentativa em 10 segundos.", Context.TableName);
                Thread.Sleep(TimeSpan.FromSeconds(10));
            }
        }
    }
}
