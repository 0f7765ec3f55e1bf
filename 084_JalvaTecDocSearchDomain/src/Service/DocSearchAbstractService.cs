using System.Collections.Generic;
using JalvaTec.DocSearch.Domain.Configuration;
using JalvaTec.DocSearch.Domain.Processors;
using JalvaTec.DocSearch.Domain.Repository;
using JalvaTec.DocSearch.Domain.VO;

namespace JalvaTec.DocSearch.Domain.Service
{
    /// <summary>
    /// The requests of one configured table and the processor that answers them. Members are
    /// virtual so the container can intercept them (logging, database recovery).
    /// </summary>
    public abstract class DocSearchAbstractService
    {
        protected DocSearchAbstractService(DocSearchAbstractRepository repository)
        {
            Repository = repository;
        }

        public DocSearchAbstractRepository Repository { get; set; }

        public DocSearchConfigurationItem ConfigurationItem { get; set; }

        public abstract void ResetProcessingRequests();

        public abstract bool CheckForNewRequests();

        public abstract IEnumerable<DocSearchRequest> GetPendingRequests(int recordsCount);

        public abstract DocSearchAbstractProcessor LoadProcessor();

        public abstract void SaveRequest(DocSearchRequest request);

        public abstract DocSearchRequest GetRequest(long protocolID);

        public abstract void DeleteRequest(DocSearchRequest request);
    }
}
