/*
 * Each method fetches one connector service from the ConnectorServiceFactory singleton by its
 * ServiceConst key and casts it to its interface, and Provider reads the DatabaseContext
 * singleton; nothing is stored here, so every call goes back to the singleton.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.TorrelioJob;

namespace eMonitor.Helpers
{
    /// <summary>
    /// The connector services the processed documents screen reads, each from ConnectorServiceFactory,
    /// and the database provider in use.
    /// </summary>
    public static class NDeForms
    {
        public static IConfigService Config()
        {
            // An explicit cast: an object that does not implement the interface throws
            // InvalidCastException, while null comes back as null; the other three methods cast
            // the same way.
            return (IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);
        }

        public static ILogDocumentService LogDocument()
        {
            return (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
        }

        public static ITorrelioJobService TorrelioJob()
        {
            return (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
        }

        public static IProcessService Process()
        {
            return (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);
        }

        public static IProvider Provider
        {
            get { return DatabaseContext.Instance.Provider; }
        }
    }
}
