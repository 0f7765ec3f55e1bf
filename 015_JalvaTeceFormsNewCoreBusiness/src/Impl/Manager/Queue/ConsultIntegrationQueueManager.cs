/*
 * Declares six queue manager types that add nothing to AbstractQueueManager, so each inherits all
 * of its behaviour; separate types only let each queue be named and created on its own.
 */
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Abstract;
namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue
{
    public class CanInuQueueManager : AbstractQueueManager
    {
    }

    public class ColdQueueManager : AbstractQueueManager
    {
    }

    public class FilterQueueManager : AbstractQueueManager
    {
    }

    public class ConsultIntegrationQueueManager : AbstractQueueManager
    {
    }

    public class IntegrationQueueManager : AbstractQueueManager
    {
    }

    public class PrintQueueManager : AbstractQueueManager
    {
    }
}
