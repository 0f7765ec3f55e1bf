using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Processor.Impl;
using log4net;
using JalvaTec.Util.Log;
using JalvaTec.eForms.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.Services.Util
{
    /// <summary>
    /// Gerencia o lote recebido para um certo Job em específico
    /// </summary>
    public class FormsLotQueue
    {
        private List<ProcessorVO> _formsProcessors = new List<ProcessorVO>();
        private List<ProcessorVO> _formsLot = new List<ProcessorVO>();

        private FormConnectionVO _connection;
        private DateTime _lastLotSent = DateTime.UtcNow;
        private object _lockObj = new object();
        private ILog _log;

        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="formsConnection">A conexão FORMS que esse gerenciador de lote está vinculado</param>
        public FormsLotQueue(FormConnectionVO formsConnection)
        {
            _connection = formsConnection;
            _log = LogFactory.Instance.GetLogger(LogFactory.FormsLog);
        }
        /// <summary>
        /// Adiciona um processador docForms a fila
        /// </summary>
        /// <param name="processor">O processador a ser adicionado</param>
        public void AddFormsProcessor(ProcessorVO processor)
        {
            lock (_lockObj)
            {
                if (_formsProcessors.Count == 0)
                {
                    _lastLotSent = DateTime.UtcNow;
                }
                _formsProcessors.Add(processor);
            }
        }
        /// <summary>
        /// Verifica se algum dos docForms enviados nesse Job ainda deve
        /// ser gerenciado
        /// </summary>
        /// <returns>Se existe algum processador de docForms que ainda deve ser encaminhado a um Output</returns>
        public bool HasProcessors()
        {
            System.Threading.Thread.Sleep(10);
            if (_formsLot.Count > 0)
                return true;
            else
            {
                lock (_lockObj)
                {
                    if (_formsProcessors.Count > 0)
                        return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Verifica se essa instância pode ser removida do gerenciamento de filas
        /// </summary>
        /// <returns>Se esse gerenciados de lote pode ser removido</returns>
        public bool AllowRemoveQueue()
        {
            if (HasProcessors())
                return false;
            else
            {
                TimeSpan ts = (_lastLotSent.Subtract(DateTime.UtcNow));
                long timeSinceSent = (long)Math.Abs(ts.TotalSeconds);
                if (timeSinceSent >= 300)  //5minutos de espera
                    return true;
                return false;
            }
        }
        /// <summary>
        /// Executa o ciclo de execução do gerenciados de lotes para cada ciclo passado, uma vez que cada gerenciado é
        /// executado em thread separada
        /// </summary>
        public void Execute()
        {
            TimeSpan ts = (_lastLotSent.Subtract(DateTime.UtcNow));
            long timeSinceSent = (long)Math.Abs(ts.TotalSeconds);

            lock (_lockObj)
            {
                if (timeSinceSent >= _connection.LotTimeout ||
                    _formsProcessors.Count >= _connection.MaxDocumentsOnLot)
                {
                    if (_connection.SortDocuments)
                    {
                        switch (_connection.SortKind)
                        {
                            case FormsSortEnum.LogDocId:
                                _formsProcessors = _formsProcessors.OrderBy(p => p.LogDocID).ToList();
                                break;
                            case FormsSortEnum.DocumentNumber:
                                _formsProcessors = _formsProcessors.OrderBy(p => p.DocumentNumber).ToList();
                                break;
                        }
                    }

                    while (_formsLot.Count < _connection.MaxDocumentsOnLot)
                    {
                        if (_formsProcessors.Count > 0)
                        {
                            _formsLot.Add(_formsProcessors[0]);
                            _formsProcessors.RemoveAt(0);
                        }
                        else
                            break;
                    }
                }
                else
                    return;
            }

            if (_formsLot.Count > 0)
            {
                FormsLotSendProcessor proc = new FormsLotSendProcessor();
                proc.ProcessorsList = new List<ProcessorVO>(_formsLot);
                _formsLot.Clear();
                try
                {
                    proc.Process();
                    _lastLotSent = DateTime.UtcNow;
                }
                catch (DataBaseException ex)
                {
                    DataBaseFailManager.Instance.AddNewException("Gerenciador de lotes forms", ex);
                    _formsLot.AddRange(proc.ProcessorsList); //Reprocessa o lote na proxima iteração
                }
                catch (Exception e)
                {
                    HelperXml.LogException(proc, e, this._log);
                }
            }
            else
            {
                System.Threading.Thread.Sleep(1000 * 1/10);
            }
        }

    }
}
