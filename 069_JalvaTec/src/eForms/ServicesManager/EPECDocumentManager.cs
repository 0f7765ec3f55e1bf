namespace JalvaTec.eForms.ServicesManager
{
    using log4net;
    using System.Collections.Generic;
    using JalvaTec.Util.Log;

    /// <summary>
    /// A process-wide set of log document ids currently in use. A caller that gets true must
    /// release the ids with LiberateDocument or LiberateDocuments.
    /// </summary>
    public static class EPECDocumentManager
    {
        private static List<long> _EPECLogDocIdList = new List<long>();
        private static object _lock = new object();
        private static ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        /// <summary>
        /// Verifica se o documento pode ser utilizado por outro processo.
        /// </summary>
        /// <param name="logDocId">Identificador do documento no log do document.</param>
        /// <returns>Retorna TRUE quando pode utilizar o documento.</returns>
        public static bool CanManipulateDocument(long logDocId)
        {            
            // The check and the add happen under one lock, so two callers can never both get true
            // for the same id.
            lock (_lock)
            {
                if (_EPECLogDocIdList.Contains(logDocId))
                    return false;

                _EPECLogDocIdList.Add(logDocId);
            }

            return true;
        }

        /// <summary>
        /// Verifica se todos os documentos informados podem ser utilizados por outro processo.
        /// </summary>
        /// <param name="logDocIdList">Lista de Identificadores do documento no log do document.</param>
        /// <returns>Retorna TRUE quando pode utilizar os documentos.</returns>
        public static bool CanManipulateAllDocuments(List<long> logDocIdList)
        {
            _log.DebugFormat("Verificando se o documento EPEC está sendo utilizado por outro processo.");

            lock (_lock)
            {
                // Ids are claimed one at a time. When a duplicate is found, the method returns
                // false and the ids added earlier in this call are removed again.
                var startCount = _EPECLogDocIdList.Count;
                foreach (var logDocId in logDocIdList)
                {
                    if (_EPECLogDocIdList.Contains(logDocId))
                    {
                        _EPECLogDocIdList.RemoveRange(startCount, _EPECLogDocIdList.Count - startCount);
                        return false;
                    }
                    else
                        _EPECLogDocIdList.Add(logDocId);
                }

                _log.DebugFormat("Finalizando verificação de documento EPEC utilizado por outro processo");

                return true;
            }
        }

        /// <summary>
        /// Libera vários documentos que estavam sendo manipulados.
        /// </summary>
        public static void LiberateDocuments(List<long> logDocIdList)
        {
            lock (_lock)
            {
                foreach (var logDocId in logDocIdList)
                {
                    // Ids that are not in the list are ignored.
                    if (_EPECLogDocIdList.Contains(logDocId))
                        _EPECLogDocIdList.Remove(logDocId);
                }
            }
        }

        /// <summary>
        /// Libera o documento informado para outros processos.
        /// </summary>
        public static void LiberateDocument(long logDocId)
        {
            lock (_lock)
            {
                if (_EPECLogDocIdList.Contains(logDocId))
                    _EPECLogDocIdList.Remove(logDocId);
            }
        }
    }
}
