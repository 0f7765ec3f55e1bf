/*
 * Routes remote print-confirmation requests to one long-lived ImpressionControlImpl per server and
 * instance pair. The dictionary is static, so it outlives instances of this class and every caller
 * shares the same worker for a given pair. getDocumentsPrinted creates that worker on first use,
 * and setLastEventProcessed relies on it already existing.
 */
using JalvaTec.NFe.Impression.Control.Interface;
using System;
using System.Collections.Generic;
using System.Data;

namespace NFE.Impression.Control.Service
{
    /// <summary>
    /// Deriving from MarshalByRefObject lets remoting clients call this object through a proxy
    /// instead of receiving a copy.
    /// </summary>
    public class ImpressionControl : MarshalByRefObject, IImpressionControl
    {
        private ImpressionControlImpl _control;
        /// <summary>
        /// The key is serverName followed directly by instanceServiceName with no separator, so
        /// "SRV1" and "Inst2" give "SRV1Inst2".
        /// </summary>
        private static IDictionary<string, IImpressionControl> _controls = new Dictionary<string, IImpressionControl>();
        /// <summary>
        /// Serializes creation and lookup so two concurrent first calls for the same key build only
        /// one worker, since each ImpressionControlImpl starts its own polling threads in its
        /// constructor.
        /// </summary>
        private static object _lockObj = new object();
        /// <summary>
        /// Método de teste de conexão com servidor ImpressionControl
        /// </summary>
        /// <returns></returns>
        public bool testConnection()
        {
            return true;
        }

        public DataTable getDocumentsPrinted(string serverName, string instanceServiceName, bool sendRegister = true)
        {           
            
            lock (_lockObj)
            {
                if (!_controls.ContainsKey(serverName + instanceServiceName))
                {
                    // sendRegister reaches the worker only when the entry is first created; for an
                    // existing key, the worker's two-argument getDocumentsPrinted runs with the
                    // setting it already holds.
                    _control = new ImpressionControlImpl(serverName, instanceServiceName, sendRegister);
                    _controls[serverName + instanceServiceName] = _control;
                }
                return _controls[serverName + instanceServiceName].getDocumentsPrinted(serverName, instanceServiceName);
            }
        }

        /// <summary>
        /// Atualiza informações que serão necessárias para ser usado na proxima execução
        /// </summary>
        /// <param name="serverName">Nome do servidor</param>
        /// <param name="instanceServiceName">Instância</param>
        /// <param name="lastExecDate"></param>
        public void setLastEventProcessed(string serverName, string instanceServiceName, string lastExecDate, int _lastId)
        {
            // The key must already exist from an earlier getDocumentsPrinted call, otherwise the
            // indexer throws KeyNotFoundException.
            _controls[serverName + instanceServiceName].setLastEventProcessed(serverName, instanceServiceName, lastExecDate, _lastId);
        }

        /// <summary>
        /// Recupera os registros das impressões realizadas e consolidadas
        /// </summary>
        /// <param name="serverName">Nome do servidor</param>
        /// <param name="instanceServiceName">Instância</param>
        /// <returns></returns>
        public DataTable getDocumentsPrinted(string serverName, string instanceServiceName)
        {
            lock (_lockObj)
            {
                if (!_controls.ContainsKey(serverName + instanceServiceName))
                {
                    _control = new ImpressionControlImpl(serverName, instanceServiceName);
                    _controls[serverName + instanceServiceName] = _control;
                }
                return _controls[serverName + instanceServiceName].getDocumentsPrinted(serverName, instanceServiceName);
            }
        }
    }
}
