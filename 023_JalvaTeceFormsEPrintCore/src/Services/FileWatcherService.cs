/*
 * Runs the background polling loop that feeds XML print files into processing. StartWatcher
 * creates the processing, recovery and N-up services from the config and launches a
 * lowest-priority thread. That thread first recovers pending XML and N-up files, then repeats a
 * pass every 4 seconds: it unzips archives, splits OVL lot files into XML files and queues the XML
 * files. The loop ends when Config.StopAlert becomes true, after which the process is exited.
 */
using System.Threading;
using System.IO;
using System.Collections.Generic;
using log4net;
using JalvaTec.eForms.EPrint.Core.Domain.Configs;
using JalvaTec.eForms.EPrint.Core.Domain.Xmls;
using JalvaTec.eForms.Utilities.EventViewer;
using JalvaTec.eForms.Utilities.Extensions;
using JalvaTec.eForms.Utilities.IO;
using JalvaTec.eForms.Utilities.Logger.Domain;
using JalvaTec.eForms.Utilities.Logger.Services;
using JalvaTec.eForms.Utilities.WindowsComponents;

namespace JalvaTec.eForms.EPrint.Core.Services
{
    public class FileWatcherService
    {
        public EventViewerService EventViewer { get; set; }
        public ILog Log { get; set; } = LogFactoryService.Instance.GetLogger(LogKeys.FileWatcherService);
        public IoService IoService { get; set; }
        public EPrintConfig Config { get; set; }
        public ZipService ZipService { get; set; }
        public RecoveryService RecoveryService { get; set; }
        public PrinterProcessService PrintProcess { get; set; }
        public WindowsComponentsService ComponentService { get; set; }
        public NupService NupService { get; set; }
        /// <summary>
        /// Holds the thread started by StartWatcher.
        /// </summary>
        public Thread ThreadWatcher { get; set; }

        public FileWatcherService()
        {
            EventViewer = new EventViewerService();
            IoService = new IoService();
            ZipService = new ZipService();
            ComponentService = new WindowsComponentsService();
        }

        /// <summary>
        /// Must run before FileWatcherProcess, because Config, PrintProcess, RecoveryService and
        /// NupService are created only here and the constructor leaves them null.
        /// </summary>
        public virtual void StartWatcher(EPrintConfig config)
        {
            Config = config;
            PrintProcess = new PrinterProcessService(config);
            RecoveryService = new RecoveryService(PrintProcess);
            NupService = new NupService(PrintProcess, config);

            ThreadWatcher = new Thread(FileWatcherProcess);
            ThreadWatcher.Priority = ThreadPriority.Lowest;
            ThreadWatcher.Name = "TOD";
            ThreadWatcher.Start();
        }

        /// <summary>
        /// Recovery runs once, before the first pass, for XmlFolder and NupFolder.
        /// </summary>
        public virtual void FileWatcherProcess()
        {
            if (Config.EnableXmlCapture)
                Log.Debug("Habilitado cópia dos XML no diretório: " + Config.XmlCaptureFolder);

            this.RecoveryService.RecoveryFiles(Config.XmlFolder);
            this.RecoveryService.RecoveryNupFiles(Config.NupFolder);

            // StopAlert is checked once per pass, and again between files in ReadXmlFiles, so a
            // stop request takes effect within one file or one 4-second sleep.
            while (!Config.StopAlert)
            {
                this.ZipService.UnzipFiles(Config.XmlFolder, Config.UnprocessedFolder);
                this.ExtractXmlFromOvlFile(Config.XmlFolder);

                if (Config.EnablePrintControlSequence)
                {
                    ReadXmlFilesWithSequenceControl();
                }
                else
                {
                    ReadXmlFiles();
                }

                Thread.Sleep(4000);
            }

            // After the loop ends it waits one second, logs the shutdown and calls SystemExit,
            // ending the process rather than just this thread.
            Thread.Sleep(1000);
            Log.Error("Encerrando a thread principal");
            ComponentService.SystemExit();
        }
        public virtual void ReadXmlFilesWithSequenceControl()
        {
        }

        /// <summary>
        /// For each XML file, the N-up formularies are extracted first and then the file is queued
        /// with PrintProcess. A failing file is reported and, if it still exists, moved to
        /// UnprocessedFolder under its base name with an .xml extension, so the next pass does not
        /// retry it.
        /// </summary>
        public virtual void ReadXmlFiles()
        {
            List<string> files = this.IoService.GetFilesFromDirectory(Config.XmlFolder, "xml");

            foreach (string file in files)
            {
                if (Config.StopAlert)
                {
                    break;
                }

                try
                {
                    NupService.ExtractNupFormularies(file);
                    PrintProcess.AddFileToProcess(file);
                }
                catch (System.Exception ex)
                {
                    string fmtMsg = $"Erro ao tentar processar o arquivo {file}. Detalhes: {ex.FormatExceptionMsg()}";

                    EventViewer.WriteWarningOnEventViewer(fmtMsg);

                    if (IoService.FileExists(file))
                    {
                        this.IoService.MoveFile(file, Config.UnprocessedFolder, Path.GetFileNameWithoutExtension(file), "xml");
                    }
                }
            }
        }

        /// <summary>
        /// Each .ovl file is parsed with the static printer name. Its inner files are written as
        /// .xml into Config.XmlFolder, whatever path was given, and then the .ovl file is deleted.
        /// On failure the .ovl file is moved to UnprocessedFolder, and any XML already written
        /// stays.
        /// </summary>
        public virtual void ExtractXmlFromOvlFile(string path)
        {
            List<string> filesOvl = this.IoService.GetFilesFromDirectory(path, "ovl");

            foreach (var fileOvl in filesOvl)
            {
                try
                {
                    string fileContent = this.IoService.ReadText(fileOvl);
                    OvlData ovlData = new OvlData(fileOvl, fileContent, this.Config.StaticPrinterName);

                    foreach (var file in ovlData.Files)
                    {
                        // Wraps each piece in an XMLDataFile root. Content "<A/>" becomes
                        // "<XMLDataFile><A/>\r\n </XMLDataFile>".
                        var content = "<XMLDataFile>" + file.FileContent + "\r\n </XMLDataFile>";
                        this.IoService.WriteFile(Config.XmlFolder, file.FileName, "xml", content);
                    }

                    this.IoService.DeleteFile(fileOvl);
                }
                catch (System.Exception ex)
                {
                    string fmtMsg = $"Erro ao separar os arquivos do OvlLot. Arquivo {fileOvl}, Detalhes: {ex.FormatExceptionMsg()}";

                    EventViewer.WriteWarningOnEventViewer(fmtMsg);

                    if (IoService.FileExists(fileOvl))
                    {
                        this.IoService.MoveFile(fileOvl, Config.UnprocessedFolder, Path.GetFileNameWithoutExtension(fileOvl), "ovl");
                    }
                }
            }
        }
    }
}
