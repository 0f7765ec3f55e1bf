/*
 * Tracks connector instances that could not be reached and, once they respond again, requeues
 * their failed request files. Callers register an offline instance with an input directory through
 * AddOffLineInstance and query IsOnline, which reports false while any entry for that instance id
 * remains. A background loop started by the constructor retries every 10 seconds: it calls Start
 * on a TCP remoting proxy for each instance. On success it drops that instance's entries and turns
 * its *.err files back into .env files; on failure the entries stay for the next pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JalvaTec.eForms.Remoting;
using System.Collections;
using System.Runtime.Remoting;
using System.Threading;
using JalvaTec.eForms.ErpPrint.Model;
using System.IO;
using System.Text.RegularExpressions;
using log4net;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.ErpPrint.Manager
{
    public class RemotingManager
    {
        /// <summary>
        /// One lock serves singleton creation, the _recoverFiles list and removals from
        /// OffLineRemotingPorts.
        /// </summary>
        private static object _lockObj = new object();
        private static RemotingManager _instance;
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.ERPPrint);

        public static RemotingManager Instance
        {
            get
            {
                lock (_lockObj)
                {
                    // Creation happens inside the lock, so concurrent first calls share one
                    // instance and one polling loop.
                    return (_instance == null) ? _instance = new RemotingManager() : _instance;
                }
            }
        }

        /// <summary>
        /// Proxies are reused across polling passes until Start succeeds, then removed so a later
        /// outage gets a fresh proxy.
        /// </summary>
        private IDictionary<long, IRemoting> OffLineRemotingPorts = new Dictionary<long, IRemoting>();

        private List<RecoverFileVO> _recoverFiles = new List<RecoverFileVO>();

        public RemotingManager()
        {
            // Each constructed instance starts its own endless polling loop on a pool task.
            Task.Factory.StartNew(VerifyOffLineInstances);
        }

        public void AddOffLineInstance(RecoverFileVO recoverFile)
        {
            lock (_lockObj)
            {
                // The same instance id and path are registered once, so repeated failures do not
                // duplicate recovery work.
                if (!_recoverFiles.Any(x => x.ConnectorInstance.Id == recoverFile.ConnectorInstance.Id && x.Path == recoverFile.Path))
                    _recoverFiles.Add(recoverFile);
            }
        }

        public Boolean IsOnline(long instanceId)
        {
            lock (_lockObj)
            {
                return !_recoverFiles.Any(x => x.ConnectorInstance.Id == instanceId);
            }
        }

        private List<RecoverFileVO> GetRecoverFiles()
        {
            lock (_lockObj)
            {
                // Returns a copy so the loop can iterate without holding the lock while
                // AddOffLineInstance keeps adding.
                return new List<RecoverFileVO>(_recoverFiles);
            }
        }

        private void VerifyOffLineInstances()
        {
            while (true)
            {
                var removeLst = new List<long>();
                // All directories registered for one connector instance are handled together under
                // one proxy and one Start attempt.
                var gedFiles = GetRecoverFiles().GroupBy(x => x.ConnectorInstance).ToDictionary(k => k.Key, d => d.ToList());

                foreach (var groupRecoverFile in gedFiles)
                {
                    IRemoting remoting;

                    if (OffLineRemotingPorts.Any(x => x.Key == groupRecoverFile.Key.Id))
                    {
                        remoting = OffLineRemotingPorts[groupRecoverFile.Key.Id];
                    }
                    else
                    {
                        // Only the first entry's address is used to build the endpoint for the
                        // whole group.
                        remoting = (IRemoting)Activator.GetObject(typeof(IRemoting), "tcp://" + groupRecoverFile.Value[0].ConnectorAddress + "/RemotingImpl");
                        OffLineRemotingPorts.Add(groupRecoverFile.Key.Id, remoting);
                    }

                    try
                    {
                        _log.DebugFormat("Tentando comunicação remoting no endereço {0}...", groupRecoverFile.Value[0].ConnectorAddress);
                        // An exception here means the instance is still unreachable; the catch
                        // skips removal, so it is retried after the next sleep.
                        remoting.Start();
                        removeLst.Add(groupRecoverFile.Key.Id);
                        _log.DebugFormat("Comunicação remoting no endereço {0} realizada com sucesso.", groupRecoverFile.Value[0].ConnectorAddress);

                        lock (_lockObj)
                        {
                            // Removal happens before recovery, so IsOnline reports true while
                            // files are being requeued.
                            removeLst.ForEach(x => _recoverFiles.RemoveAll(y => y.ConnectorInstance.Id == x));
                            removeLst.ForEach(x => OffLineRemotingPorts.Remove(x));
                        }

                        foreach (var recoverFile in groupRecoverFile.Value)
                        {
                            if (!String.IsNullOrWhiteSpace(recoverFile.Path))
                            {
                                this.RecoverFaildFiles(recoverFile);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        _log.DebugFormat("Erro de comunicação remoting com o endereço {0}. Verifique se o serviço {1} está iniciado.", groupRecoverFile.Value[0].ConnectorAddress, groupRecoverFile.Value.FirstOrDefault().ConnectorInstance.Name);
                    }
                }
                // Sets the retry interval: ten seconds between full passes.
                Thread.Sleep(10000);
            }
        }

        private void RecoverFaildFiles(RecoverFileVO recoverFile)
        {
            string[] errorFiles = new string[] { };
            try
            {
                // Only files ending in _<instanceId>.err belong to this instance; sorting makes
                // them requeue in name order. If the directory is unavailable, errorFiles stays
                // empty.
                errorFiles = Directory.GetFiles(recoverFile.Path, "*.err").Where(file => file.ToLower().EndsWith(string.Format("_{0}.err", recoverFile.ConnectorInstance.Id))).ToArray();
                Array.Sort(errorFiles);
            }
            catch (Exception)
            {
                _log.DebugFormat("O diretório de entrada {0} encontra-se indisponível", recoverFile.Path);
            }

            _log.DebugFormat("Recuperando {0} solicitações pendentes referente à instância {1}.", errorFiles.Count(), recoverFile.ConnectorInstance.Name);

            foreach (var file in errorFiles)
            {
                // For "C:\in\req_42.err" the captured digits are "42", and the .env name becomes
                // "C:\in\req.env".
                var threadId = (Convert.ToInt32(Regex.Match(file, @"_(\d+?).err").Groups[1].Value));
                var envFileFullName = file.Replace(string.Format("_{0}.err", threadId), ".env");

                // If a pending .env already exists, the error content is appended to it rather
                // than overwriting it.
                if (File.Exists(envFileFullName))
                {
                    File.AppendAllText(envFileFullName, File.ReadAllText(file));
                    File.Delete(file);
                }
                else
                {
                    File.Move(file, envFileFullName);
                }
            }
        }
    }
}
