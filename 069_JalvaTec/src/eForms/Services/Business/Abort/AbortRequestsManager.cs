using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.Abort
{
    /// <summary>
    /// Singleton - Gerencia os documentos requisitados para serem abortados por parte do usuário.
    /// Desta forma, quando um documento deve ser abortado, seu id é passado aqui e será verificado nos
    /// "passos" se este documento pode continuar seu curso normal ou deve ser alterado seu status para abortado.
    /// </summary>
    public class AbortRequestsManager
    {
        /// <summary>
        /// One lock guards both the lazy creation of the instance and every access to the request
        /// list.
        /// </summary>
        private static AbortRequestsManager _instance;
        private static object _lockObject = new object();

        public static AbortRequestsManager Instance
        {
            get
            {
                lock (_lockObject)
                {
                    if (_instance == null)
                        _instance = new AbortRequestsManager();

                    return _instance;
                }
            }
        }

        /// <summary>
        /// List is not thread-safe, so every read and write below happens inside _lockObject.
        /// </summary>
        private List<long> _requestedDocuments = new List<long>();

        private AbortRequestsManager()
        {

        }

        /// <summary>
        /// Adding an id that is already requested does nothing, so each id is held at most once.
        /// </summary>
        public void AddAbortRequest(long logDocId)
        {
            lock (_lockObject)
            {
                if (!_requestedDocuments.Contains(logDocId))
                    _requestedDocuments.Add(logDocId);
            }
        }

        /// <summary>
        /// Removing an id that was never requested does nothing; because ids are unique, one Remove
        /// clears it.
        /// </summary>
        public void RemoveAbortRequest(long logDocId)
        {
            lock (_lockObject)
            {
                if (_requestedDocuments.Contains(logDocId))
                    _requestedDocuments.Remove(logDocId);
            }
        }

        public Boolean ContainsDocument(long logDocId)
        {
            lock (_lockObject)
            {
                return _requestedDocuments.Contains(logDocId);
            }
        }
    }
}
