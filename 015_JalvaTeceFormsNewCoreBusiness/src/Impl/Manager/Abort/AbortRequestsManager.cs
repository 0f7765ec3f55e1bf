/*
 * Keeps the set of document ids that have a pending abort request, with adds, removals and lookups
 * serialized by a lock. Duplicates are ignored on add, and ids that are absent are ignored on
 * remove.
 */
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Abort;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Abort
{
	[ExcludeFromCodeCoverage]
	public class AbortRequestsManager : IAbortRequestsManager
	{
		private List<long> _requestedDocuments = new List<long>();
		
		/// <summary>
		/// Última vez que os documentos foram verificados no ambiente de produção da SVC.
		/// </summary>
		public DateTime LastMessageCheckingSVC { get; set; }
		
		/// <summary>
		/// Static, so one lock serializes access across every instance even though each instance
		/// has its own list.
		/// </summary>
		private static object _lockObject = new object();

		public void AddAbortRequest(long logDocId)
		{
			lock (_lockObject)
			{
				if (!_requestedDocuments.Contains(logDocId))
					_requestedDocuments.Add(logDocId);
			}
		}

		public void RemoveAbortRequest(long logDocId)
		{
			lock (_lockObject)
			{
				if (_requestedDocuments.Contains(logDocId))
					_requestedDocuments.Remove(logDocId);
			}
		}

		public bool ContainsDocument(long logDocId)
		{
			lock (_lockObject)
			{
				return _requestedDocuments.Contains(logDocId);
			}
		}
	}
}
