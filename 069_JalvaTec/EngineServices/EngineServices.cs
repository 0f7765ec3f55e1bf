/*
 * Hosts eight Windows services in one executable. Main hands all of them to ServiceBase.Run, and
 * the service control manager starts and stops each one by its ServiceName. Each class wraps one
 * manager, starting it in OnStart and shutting it down in OnStop. Only DFeService and
 * EntryDocumentsService call RegisterAllProviders before their manager starts; the others make no
 * such call here.
 */
using System.ServiceProcess;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Cold;
using JalvaTec.eForms.Services.Business.DFeService.Manager;
using JalvaTec.eForms.Services.Business.LogDocument;
using JalvaTec.eForms.Services.Business.TaskRunner;
using JalvaTec.eForms.Services.EntryManager;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.EngineServices
{
    /// <summary>DFe service (S2): DFeInstanceManager.</summary>
    public class DFeService : ServiceBase
    {
        /// <summary>
        /// ServiceName must equal the name the service is installed under, or the control manager
        /// cannot dispatch to this instance.
        /// </summary>
        public DFeService() { ServiceName = "JalvaTec.eForms.DFeService"; }

        protected override void OnStart(string[] args)
        {
            // The database providers must be registered before the manager opens the database.
            RegisterProviders.RegisterAllProviders();
            // The manager is reached through its shared Instance rather than a field, so OnStop
            // stops the same object started here.
            DFeInstanceManager.Instance.Start();
        }

        protected override void OnStop() { DFeInstanceManager.Instance.Stop(); }
    }

    /// <summary>Cold import service (S5): ColdImportManager.</summary>
    public class ColdImportService : ServiceBase
    {
        /// <summary>
        /// Assigned in OnStart rather than the constructor, so OnStop relies on OnStart having run
        /// first. The same holds for the other services that keep a manager field.
        /// </summary>
        private ColdImportManager _manager;

        public ColdImportService() { ServiceName = "JalvaTec.eForms.ColdImportService"; }

        protected override void OnStart(string[] args)
        {
            // A new manager is built on each start, so a stop followed by a start does not reuse
            // the stopped instance.
            _manager = new ColdImportManager();
            _manager.Start();
        }

        protected override void OnStop() { _manager.Stop(); }
    }

    /// <summary>Cold request distributor service (S5): ColdRequestDistributor.</summary>
    public class ColdRequestDistributorService : ServiceBase
    {
        private ColdRequestDistributor _distributor;

        public ColdRequestDistributorService() { ServiceName = "JalvaTec.eForms.ColdRequestDistributorService"; }

        protected override void OnStart(string[] args)
        {
            _distributor = new ColdRequestDistributor();
            _distributor.Start();
        }

        protected override void OnStop() { _distributor.Stop(); }
    }

    /// <summary>
    /// Cold file generator service (S5): ColdRequestProcessor. Its instance is the number in the exe's name
    /// (JalvaTec.eForms.ColdFileGenerator.Service.N.exe, a copy of this exe).
    /// </summary>
    public class ColdFileGeneratorService : ServiceBase
    {
        private ColdRequestProcessor _processor;

        public ColdFileGeneratorService() { ServiceName = "JalvaTec.eForms.ColdFileGenerator.Service"; }

        protected override void OnStart(string[] args)
        {
            // As with the other services, the processor is created fresh on every start.
            _processor = new ColdRequestProcessor();
            _processor.Start();
        }

        protected override void OnStop() { _processor.Stop(); }
    }

    /// <summary>Messages service (S6): InsertLogDocMessageManager.</summary>
    public class MessagesService : ServiceBase
    {
        private InsertLogDocMessageManager _manager;

        public MessagesService() { ServiceName = "JalvaTec.eForms.MessagesService"; }

        protected override void OnStart(string[] args)
        {
            _manager = new InsertLogDocMessageManager();
            _manager.Start();
        }

        /// <summary>
        /// This manager is shut down with End, not Stop.
        /// </summary>
        protected override void OnStop() { _manager.End(); }
    }

    /// <summary>Entry documents service (S1): EntryManager, with the instance TBENTRYINSTANCE names JalvaTeceFormsEntryDocumentsService.</summary>
    public class EntryDocumentsService : ServiceBase
    {
        private EntryManager _manager;

        public EntryDocumentsService() { ServiceName = "JalvaTec.eForms.EntryDocumentsService"; }

        protected override void OnStart(string[] args)
        {
            // The database providers must be registered before the manager opens the database.
            RegisterProviders.RegisterAllProviders();
            _manager = new EntryManager();
            _manager.Start();
        }

        protected override void OnStop() { _manager.Stop(); }
    }

    /// <summary>B2B service (S3): B2BInstanceManager (it registers the providers itself).</summary>
    public class B2BService : ServiceBase
    {
        private B2BInstanceManager _manager;

        public B2BService() { ServiceName = "JalvaTec.eForms.B2BService"; }

        protected override void OnStart(string[] args)
        {
            // Unlike the DFe and entry documents services, this OnStart makes no provider
            // registration call before starting the manager.
            _manager = new B2BInstanceManager();
            _manager.Start();
        }

        protected override void OnStop() { _manager.Stop(); }
    }

    /// <summary>Task runner service (S4): TaskRunnerManager (it registers the providers itself).</summary>
    public class TaskRunnerService : ServiceBase
    {
        private TaskRunnerManager _manager;

        public TaskRunnerService() { ServiceName = "JalvaTec.eForms.TaskRunnerService"; }

        protected override void OnStart(string[] args)
        {
            // No provider registration call is made here either; the manager is started directly.
            _manager = new TaskRunnerManager();
            _manager.Start();
        }

        protected override void OnStop() { _manager.Stop(); }
    }

    static class Program
    {
        static void Main()
        {
            // Run blocks until the hosted services stop. Each service in the array starts only
            // when the control manager asks for it by name.
            ServiceBase.Run(new ServiceBase[]
            {
                new DFeService(), new ColdImportService(), new ColdRequestDistributorService(), new ColdFileGeneratorService(), new MessagesService(),
                new EntryDocumentsService(), new B2BService(), new TaskRunnerService()
            });
        }
    }
}
