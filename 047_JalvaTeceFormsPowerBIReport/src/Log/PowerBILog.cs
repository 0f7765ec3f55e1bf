/*
 * Configures log4net from Log\logger.xml next to the executing assembly and moves rolling-file
 * appenders into a work folder read from the registry. The first access to Instance runs the
 * constructor, which loads and watches the config. SetRollingFilePath then finds every
 * RollingFileAppender whose directory differs from the work folder, and ChangeRollingFile rewrites
 * that path inside logger.xml itself. The new path takes effect through the file watch set by
 * ConfigureAndWatch. If logger.xml is missing, a message goes to the Windows event log under
 * source "Logger" and no log4net configuration is loaded.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using log4net;
using log4net.Appender;
using Microsoft.Win32;
using log4net.Config;
using JalvaTec.eForms.PowerBIReport.Helper;

namespace JalvaTec.eForms.PowerBIReport.Log
{
    public class PowerBILog
    {
        /// <summary>
        /// Logger name the manager passes to GetLogger to obtain its ILog.
        /// </summary>
        public static readonly string PowerBIReportService = "PowerBIReportService";

        private static object lockObject = new object();

        /// <summary>
        /// Work folder is resolved on the first GetWorkFolderLog call and then reused for every
        /// appender, so the registry is read once per instance.
        /// </summary>
        private string _logPathWorkFolder;
        private static PowerBILog _instance;

        public static PowerBILog Instance
        {
            get
            {
                // Only creation is locked, but the constructor runs inside the lock, so a first
                // caller waits for configuration, including any two-second pauses.
                lock (lockObject)
                {
                    if (_instance == null)
                        _instance = new PowerBILog();
                }

                return _instance;
            }
        }

        private PowerBILog()
        {
            var assembly = Assembly.GetExecutingAssembly();
            // CodeBase is a URI; LocalPath turns it into a file path, so logger.xml is found
            // beside the assembly rather than in the current directory.
            var codeBase = new Uri(assembly.CodeBase).LocalPath;
            ChangeLogPath(Path.GetDirectoryName(codeBase) + "\\Log\\logger.xml");
        }

        private void ChangeLogPath(string fileName)
        {
            if (File.Exists(fileName))
            {
                // The watch reloads the configuration when the file changes, which is how the path
                // rewritten by ChangeRollingFile is applied.
                XmlConfigurator.ConfigureAndWatch(new FileInfo(fileName));
                SetRollingFilePath(fileName);
            }
            else
            {
                var eventLog = new EventLog();
                eventLog.Source = "Logger";
                eventLog.WriteEntry($"Não foi possível carregar o arquivo {fileName} pois o mesmo não estava na pasta");
            }
        }

        private void SetRollingFilePath(string fileName)
        {
            // Create a dummy hashtable, we will use the Hashtable
            // LogImp properties to hold the target RollingFileAppender
            // objects as the keys.
            System.Collections.IDictionary kRollHT
                = new System.Collections.Hashtable();

            // Acquire the collection of repositories
            var loggerRepository = LogManager.GetAllRepositories();

            // Enumerate through all the repositories
            for (int i = 0; i < loggerRepository.Length; i++)
            {
                // Get the repository

                var thisRepository = loggerRepository[i];

                // Temporarily mark the repository as unConfigured
                thisRepository.Configured = false;

                // Obtain all the appenders for this repository
                var appenders = thisRepository.GetAppenders();

                // Enumerate through the appenders
                foreach (var appender in appenders)
                {
                    // Determine if the appender is a RollingFileAppender
                    if (appender is RollingFileAppender)
                    {
                        var rfAppender = (RollingFileAppender)appender;

                        // Determine if the current RollingFileAppender has been previously found
                        if (!kRollHT.Contains(rfAppender))
                        {
                            var theRollingFile = this.GetWorkFolderLog(rfAppender);
                            var currentDirectory = Path.GetDirectoryName(rfAppender.File);

                            // Appenders with no directory, or already in the work folder, are not
                            // rewritten. Example: File "C:\logs\svc.log" with work folder
                            // "D:\work\log\PowerBIReport\" gives target
                            // "D:\work\log\PowerBIReport\svc.log"; the directories differ, so the
                            // config is rewritten.
                            if (currentDirectory != null && !currentDirectory.Equals(Path.GetDirectoryName(theRollingFile)))
                                this.ChangeRollingFile(theRollingFile, rfAppender, fileName);
                            kRollHT.Add(rfAppender, rfAppender);
                        }

                    }

                }
                thisRepository.Configured = true;
            }
        }

        private void ChangeRollingFile(string rollingFile, RollingFileAppender rolling, string fileName)
        {
            string content;
            using (var sr = new StreamReader(fileName))
            {
                content = sr.ReadToEnd();
                // This is a literal text replace of the appender's current File value. If the XML
                // spells the path differently, such as relative, nothing matches and the file is
                // written back unchanged.
                content = content.Replace(rolling.File, rollingFile);
            }

            using (var sw = new StreamWriter(fileName))
            {
                sw.Write(content);
            }

            // Blocks the calling thread two seconds after each rewrite.
            Thread.Sleep(2000);
        }

        public string GetWorkFolderLog(RollingFileAppender appender)
        {
            if (string.IsNullOrEmpty(this._logPathWorkFolder))
            {
                // Example: VirtualPath "Software\...\eForms_X" opens
                // "Software\...\eForms_X\Connector" under HKEY_LOCAL_MACHINE.
                var virtualKey = Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + @"\Connector");

                if (virtualKey?.GetValue("PathWorkFolder") != null)
                {
                    // A key that exists without a PathWorkFolder value takes the fallback below.
                    this._logPathWorkFolder = (string)virtualKey.GetValue("PathWorkFolder");
                    // Guarantees one separator. Example: "D:\work" becomes
                    // "D:\work\log\PowerBIReport\".
                    if (!_logPathWorkFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                        _logPathWorkFolder += Path.DirectorySeparatorChar;

                    _logPathWorkFolder += "log\\PowerBIReport\\";

                    if (!Directory.Exists(_logPathWorkFolder)) Directory.CreateDirectory(_logPathWorkFolder);
                }
                else
                {
                    var eventLog = new EventLog();
                    eventLog.Source = "Logger";
                    eventLog.WriteEntry("Faltou criar o caminho no registro do windows 'PathWorkFolder'. Os arquivos de log serão gerados diretamente no diretório raiz");
                    // The fallback is the drive root of the current directory, such as "C:\", so
                    // the log becomes "C:\svc.log". The value is cached, so the event-log warning
                    // is written once per instance.
                    this._logPathWorkFolder = Path.GetPathRoot(Environment.CurrentDirectory);
                }
            }

            // Only the appender's file name is kept; its original directory is discarded.
            return this._logPathWorkFolder + Path.GetFileName(appender.File);
        }

        public ILog GetLogger(string key) => LogManager.GetLogger(key);
    }
}
