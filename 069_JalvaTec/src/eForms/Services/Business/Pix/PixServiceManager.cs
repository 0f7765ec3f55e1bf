/*
 * Runs Pix processing on a background thread through one shared manager. Start sets the inherited
 * _isAlive flag and launches StartProcess. StartProcess loads the pending Pix list from
 * _pixService, then calls the inherited Process every two seconds until Stop clears the flag.
 */
using System;
using System.Threading;

using log4net;
using JalvaTec.eForms.Services.Business.Pix.Api;
using JalvaTec.eForms.Services.Business.Pix.Api.Dto;
using JalvaTec.eForms.Services.Business.Pix.Api.Exceptions;
using JalvaTec.eForms.VO.Pix;
using JalvaTec.Util;
using JalvaTec.eForms.DataServices;
using System.Net.Http;
using JalvaTec.Services.Business.Pix;
using JalvaTec.eForms.Services.DAO;
using Newtonsoft.Json;


namespace JalvaTec.eForms.Services.Business.Pix
{
    public class PixServiceManager : PixManager
    {
        private static PixServiceManager _instance;

        public static PixServiceManager Instance
        {
            get
            {
                // The instance is created on the first read and reused by every later caller.
                if (_instance == null) _instance = new PixServiceManager();
                return _instance;
            }
        }
          
        #region <<< Implementation methods >>>  

        public override void StartProcess() // Método sobreescrito para utilizar o novo método que busca os pix no banco
        {
            // Busca documentos para processar
            _log.Debug("Buscando documentos não processados na base do pix");

            // The list is read once, before the loop; this method does not reload it between
            // passes.
            _documents = _pixService.GetPixToProcess();
            while (_isAlive)
            {
                try
                {
                    Process();
                }
                catch (Exception exception)
                {
                    // An exception from one pass is logged with its inner exceptions and the loop
                    // goes on, so a failing pass does not end the thread.
                    _log.Error("Erro ao executar a consulta do pix");
                    uUtil.LogAllInnerException(exception, _log);
                }
                Thread.Sleep(2000);
            }
        }


        #endregion

        #region <<< Other methods >>>    

        public void Start(int executerId)
        {
            // While the manager is running, a repeated Start is ignored, so one run starts one
            // thread. The thread name is TLR_PIX followed by the id, e.g. 3 gives TLR_PIX3.
            if (!_isAlive)
            {
                _isAlive = true;
                _log.Debug("Iniciando Gerenciador Pix ...");
                var managerThread = new Thread(StartProcess);                
                managerThread.Name = string.Format("TLR_PIX{0}", executerId);
                managerThread.Priority = ThreadPriority.Normal;
                managerThread.Start();
            }
        }

        public void Stop()
        {
            // The loop checks the flag only at its top, so the thread ends after the current pass
            // and its two-second sleep.
            _isAlive = false;
        }

        #endregion
    }
}
