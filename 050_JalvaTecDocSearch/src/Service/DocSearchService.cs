using System.ServiceProcess;
using JalvaTec.DocSearch.Domain.Configuration;

namespace JalvaTec.DocSearch.Service
{
    /// <summary>
    /// The DocSearch Windows service (JalvaTecDocSearchService): loads JalvaTec.DocSearch.config
    /// from its own folder and runs the DocSearchExecutor, which answers the queued searches.
    /// </summary>
    public class DocSearchService : ServiceBase
    {
        private DocSearchExecutor _executor;

        public DocSearchService()
        {
            ServiceName = "JalvaTecDocSearchService";
        }

        private static void Main()
        {
            ServiceBase.Run(new ServiceBase[] { new DocSearchService() });
        }

        protected override void OnStart(string[] args)
        {
            DocSearchConfiguration.Instance.LoadConfiguration(string.Empty);
            _executor = new DocSearchExecutor();
            _executor.Start();
        }

        protected override void OnStop()
        {
            _executor?.Stop();
        }
    }
}
