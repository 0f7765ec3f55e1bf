/*
 * Works out the folder each service logs to and points the log4net config files there.
 * BuildNewWorkFolderPath joins the registry work folder, "log" and a per-service name from
 * GetServiceLogPath; several services add an instance id taken from their executable's file name.
 * ChangeAppenderFiles then passes the main config, and the license config when one is given,
 * through LogFileChanger, writes the changed XML back and starts log4net watching the main config.
 * Every member is virtual and each collaborator is a settable property, so any step can be
 * overridden or replaced.
 */
using JalvaTec.eForms.Utilities.EventViewer;
using System.Collections.Generic;
using log4net.Config;
using System;
using System.IO;
using JalvaTec.eForms.Utilities.Extensions;
using JalvaTec.eForms.Utilities.Logger.Domain;
using JalvaTec.eForms.Utilities.DomainManager;
namespace JalvaTec.eForms.Utilities.Logger.Services
{
    public class LogFileChangerService
    {
        public LogIoService IoService { get; set; }
        public EventViewerService EventViewer { get; set; }
        public DomainService DomainService {  get; set; }
        public LogFileChangerService()
        {
            IoService = new LogIoService();
            this.EventViewer = new EventViewerService();
            this.DomainService = DomainService.Instance;
        }

        /// <summary>
        /// Only these four services get a license config, named LicenseLogger.xml in the given
        /// folder; every other value returns empty, which callers treat as no license config.
        /// </summary>
        public virtual string GetLicenseLogPath(CurrentServiceEnum currentService, string localExecutable)
        {
            if (currentService.IsEqualsAny(
                CurrentServiceEnum.ConnectorService,
                CurrentServiceEnum.ConnectorServices,
                CurrentServiceEnum.ConnectorSettings,
                CurrentServiceEnum.EntryDocumentsService))
            {
                return localExecutable + "\\LicenseLogger.xml";
            }

            return string.Empty;
        }

        public virtual string BuildNewWorkFolderPath(CurrentServiceEnum currentService, string registryWorkFolder)
        {
            // A null or empty registry value sends logs to the root of the current directory's
            // drive, e.g. "C:\" for a current directory of "C:\svc\bin".
            if (string.IsNullOrEmpty(registryWorkFolder))
            {
                this.EventViewer.WriteWarningOnEventViewer(
                    "Faltou criar o caminho no registro do windows 'PathWorkFolder'. Os arquivos de log serão gerados diretamente no diretório raiz");
                return IoService.GetPathRoot();
            }

            string localExecutable = IoService.ExecutingLocalPath();
            // Lists the executables beside this library's assembly; GetServicePathWithInstance
            // searches them for the service's own exe.
            List<string> executables = IoService.GetFilesFromDirectory(localExecutable, "exe");

            string logFolder = GetServiceLogPath(currentService, executables);
            // Path.Combine skips an empty last part. With work folder "D:\Work", ColdService
            // without an instance gives "D:\Work\log\Cold Service". ConnectorService without an
            // instance, and any service not in the switch, gives "D:\Work\log".
            return Path.Combine(registryWorkFolder, "log", logFolder);
        }

        /// <summary>
        /// Values not listed leave the name empty. The first six cases look for an instance id; the
        /// rest use fixed names.
        /// </summary>
        public virtual string GetServiceLogPath(CurrentServiceEnum currentService, List<string> executables)
        {
            string logServiceName = string.Empty;

            switch (currentService)
            {
                case CurrentServiceEnum.ConnectorService:
                    // ConnectorService's name without an instance is empty, so in that case its
                    // logs go straight into the log folder.
                    logServiceName = GetServicePathWithInstance(executables, "JalvaTec.eForms.ConnectorService.", "", "Connector Service ");
                    break;
                case CurrentServiceEnum.ConnectorServices:
                    logServiceName = GetServicePathWithInstance(executables, "JalvaTec.eForms.Connector.Services.", "Connector Services", "Connector Services ");
                    break;
                case CurrentServiceEnum.ColdService:
                    logServiceName = GetServicePathWithInstance(executables, "JalvaTec.eForms.ColdService.", "Cold Service", "Cold Service ");
                    break;
                case CurrentServiceEnum.EntryDocumentsService:
                    logServiceName = GetServicePathWithInstance(executables, "JalvaTec.eForms.EntryDocumentsService.", "Entry Service", "Entry Service ");
                    break;
                case CurrentServiceEnum.ColdFileGeneratorService:
                    logServiceName = GetServicePathWithInstance(executables, "JalvaTec.eForms.ColdFileGenerator.Service.", "ColdFileGenerator Service", "ColdFileGenerator Service ");
                    break;
                case CurrentServiceEnum.DFeService:
                    logServiceName = GetServicePathWithInstance(executables, "JalvaTec.eForms.DFeService.", "DFeService", "DFeService ");
                    break;
                case CurrentServiceEnum.ERPPrintService:
                    logServiceName = "ERPPrintService";
                    break;
                case CurrentServiceEnum.DPECService:
                    logServiceName = "DPECService";
                    break;
                case CurrentServiceEnum.EPECService:
                    logServiceName = "EPECService";
                    break;
                case CurrentServiceEnum.ConnectorSettings:
                    logServiceName = "ConnectorSettings";
                    break;
                case CurrentServiceEnum.MessagesService:
                    logServiceName = "MessagesService";
                    break;
                case CurrentServiceEnum.ImportData:
                    logServiceName = "ImportData";
                    break;
                case CurrentServiceEnum.B2BService:
                    logServiceName = "B2BService";
                    break;
                case CurrentServiceEnum.SelderixSellersService:
                    logServiceName = "SelderixService";
                    break;
                case CurrentServiceEnum.XmlImportService:
                    logServiceName = "XmlImportService";
                    break;
                case CurrentServiceEnum.ColdRequestDistributorService:
                    logServiceName = "ColdRequestDistributor";
                    break;
                case CurrentServiceEnum.ImpressionControlService:
                    logServiceName = "ImpressionControlService";
                    break;
                case CurrentServiceEnum.Tool:
                    logServiceName = "Ferramentas";
                    break;
                case CurrentServiceEnum.FormsService:
                    logServiceName = "FormsService";
                    break;
                case CurrentServiceEnum.eMonitor:
                    logServiceName = "eMonitor";
                    break;
                case CurrentServiceEnum.UpdateDatabase:
                    logServiceName = "UpdateDatabase";
                    break;
            }

            return logServiceName;
        }

        public virtual string GetServicePathWithInstance(List<string> executables, string serviceName, string logName, string logNameWithInstance)
        {
            // The prefix is first passed through DomainService, and the first exe whose file name
            // starts with the result is taken; Find returns null when none matches.
            string name = DomainService.GetServiceNameWithDomain(serviceName);
            string serviceFullPath = executables.Find(x => Path.GetFileName(x).StartsWith(name));

            long instanceId = serviceFullPath.GetInstanceId();
            // An id above -1 is appended after the name and its trailing space, e.g. 2 gives "Cold
            // Service 2"; otherwise the plain name is used.
            if (instanceId > -1) return $"{logNameWithInstance}{instanceId}";

            return logName ?? "";
        }

        public virtual void ChangeAppenderFiles(string loggerFilePath, string loggerLicenseFilePath, string newPathLog)
        {
            // The license config is rewritten only when its path is non-blank; the main config
            // always is.
            ChangeAppendersFileXml(loggerFilePath, newPathLog);

            if (loggerLicenseFilePath.NotEmptyNullOrWhiteSpace())
            {
                ChangeAppendersFileXml(loggerLicenseFilePath, newPathLog);
            }

            // Runs even when a rewrite failed, so log4net loads whatever logger.xml then holds and
            // reloads it whenever that file changes.
            XmlConfigurator.ConfigureAndWatch(new FileInfo(loggerFilePath));
        }

        public virtual void ChangeAppendersFileXml(string loggerFilePath, string newPathLog)
        {
            try
            {
                // ReadText gives an empty string for a missing file, and LogFileChanger receives
                // that empty string as the XML.
                string xml = IoService.ReadText(loggerFilePath);

                var logFileChanger = new LogFileChanger(xml, loggerFilePath, newPathLog);
                string xmlChanged = logFileChanger.GetXmlChanged();

                // The destination folder and name come from LogFileChanger; WriteOrChangeFile
                // creates the folder and overwrites any file there with the changed XML.
                IoService.WriteOrChangeFile(logFileChanger.LoggerFilePath, logFileChanger.LoggerName, "xml", xmlChanged);
            }
            catch (Exception ex)
            {
                // Any failure in reading, changing or writing is caught and only reported as a
                // warning, so the caller carries on.
                this.EventViewer.WriteWarningOnEventViewer($"Erro ao tentar alterar o caminho do log. Arquivo: {loggerFilePath} Detalhes: {ex.FormatExceptionMsg()}");
            }
        }
    }
}
