/*
 * Runs the queue of one configured request table by passing each queue operation to the repository
 * given at construction. It adds two behaviours of its own: SaveRequest marks new requests as
 * unprocessed and stamps them before saving, and LoadProcessor creates the processor type named in
 * ConfigurationItem by reflection. ConfigurationItem must be set before LoadProcessor is called.
 * The new processor gets this service and that item, so it reaches the queue through the same
 * repository.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using JalvaTec.DocSearch.Domain.Processors;
using JalvaTec.DocSearch.Domain.Repository;
using JalvaTec.DocSearch.Domain.VO;

namespace JalvaTec.DocSearch.Domain.Service
{
    public class DocSearchServiceImpl : DocSearchAbstractService
    {
        public DocSearchServiceImpl(DocSearchAbstractRepository repository) : base(repository)
        {
        }

        public override void ResetProcessingRequests()
        {
            Repository.ResetProcessingRequests();
        }

        public override bool CheckForNewRequests()
        {
            return Repository.CheckForNewRequests();
        }

        public override IEnumerable<DocSearchRequest> GetPendingRequests(int recordsCount)
        {
            return Repository.GetPendingRequests(recordsCount);
        }

        /// <summary>
        /// Creates the processor named by the configuration item's Assembly ("file.dll;Namespace.Type"),
        /// loading the file from the application folder when it is not loaded yet.
        /// </summary>
        public override DocSearchAbstractProcessor LoadProcessor()
        {
            string assemblyName = Path.GetFileNameWithoutExtension(ConfigurationItem.AssemblyName);
            // A loaded assembly with the same simple name is reused, so the file is not loaded
            // twice. For example, "Proc.dll" is matched against the loaded name "Proc", and only
            // when nothing matches is the file loaded from the application base folder.
            Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName)
                ?? Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationItem.AssemblyName));
            // The true argument makes an unknown type name throw TypeLoadException rather than
            // return null.
            Type type = assembly.GetType(ConfigurationItem.TypeName, true);

            // The type needs a public parameterless constructor, and one not derived from
            // DocSearchAbstractProcessor fails the cast with InvalidCastException.
            var processor = (DocSearchAbstractProcessor)Activator.CreateInstance(type);
            processor.Service = this;
            processor.ConfigurationItem = ConfigurationItem;
            return processor;
        }

        /// <summary>
        /// A new request (no ProtocolID yet) enters the queue as unprocessed, stamped now.
        /// </summary>
        public override void SaveRequest(DocSearchRequest request)
        {
            // Requests that already have a ProtocolID keep their status and creation time, so
            // saving an updated request does not requeue it.
            if (request.ProtocolID == 0)
            {
                request.Status = DocSearchRequestStatusEnum.Unprocessed;
                request.Created = DateTime.Now;
            }
            Repository.SaveRequest(request);
        }

        public override DocSearchRequest GetRequest(long protocolID)
        {
            return Repository.GetRequest(protocolID);
        }

        public override void DeleteRequest(DocSearchRequest request)
        {
            Repository.DeleteRequest(request);
        }
    }
}
