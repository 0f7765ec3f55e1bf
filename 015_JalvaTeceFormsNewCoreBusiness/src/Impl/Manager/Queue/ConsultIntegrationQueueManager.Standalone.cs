/*
 * Declares no members; all its behaviour is inherited from AbstractQueueManager.
 */
using System.Collections.Generic;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue
{
    public class ConsultIntegrationQueueManager : JalvaTec.eForms.New.Core.Business.Impl.Manager.Abstract.AbstractQueueManager
    {
    }
}
