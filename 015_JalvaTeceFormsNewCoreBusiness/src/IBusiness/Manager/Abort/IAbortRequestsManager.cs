using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Abort
{
    /// <summary>
    /// Abort Requests Manager, as AbortRequestsManager (015) implements it.
    /// </summary>
    public interface IAbortRequestsManager
    {
        DateTime LastMessageCheckingSVC { get; set; }
        void AddAbortRequest(long logDocId);
        void RemoveAbortRequest(long logDocId);
        bool ContainsDocument(long logDocId);
    }
}
