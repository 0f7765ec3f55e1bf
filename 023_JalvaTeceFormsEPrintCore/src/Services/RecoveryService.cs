/*
 * Restores work left behind after a forced stop. Each subfolder of a work folder is handled as one
 * group, named after the subfolder. RecoveryFiles rewrites its XML files into the parent folder
 * without the documents the registry records as already processed, while RecoveryNupFiles hands
 * its nup files back to PrinterProcessService for queuing. Subfolders without matching files are
 * deleted. Any exception ends the current run, is logged and written as a warning to the Windows
 * event log, and is not rethrown.
 */
using JalvaTec.eForms.EPrint.Core.Domain.Nups;
using JalvaTec.eForms.EPrint.Core.Domain.Xmls;
using log4net;
using JalvaTec.eForms.Utilities.EventViewer;
using JalvaTec.eForms.Utilities.Extensions;
using JalvaTec.eForms.Utilities.IO;
using JalvaTec.eForms.Utilities.Logger.Domain;
using JalvaTec.eForms.Utilities.Logger.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JalvaTec.eForms.EPrint.Core.Services
{
    public class RecoveryService
    {
        public EventViewerService EventViewer { get; set; }
        public WindowsRegistryService RegistryService { get; set; }
        public IoService IoService { get; set; }
        public PrinterProcessService PrintProcess { get; set; }
        public ILog Log { get; set; } = LogFactoryService.Instance.GetLogger(LogKeys.RecoveryService);

        /// <summary>
        /// Only the print process is passed in; the other collaborators are created here and stay
        /// settable properties.
        /// </summary>
        public RecoveryService(PrinterProcessService printProcess)
        {
            PrintProcess = printProcess;
            EventViewer = new EventViewerService();
            RegistryService = new WindowsRegistryService();
            IoService = new IoService();
        }

        /// <summary>
        /// Verifica se existe algum arquivo xml após uma parada forçada e o regrava na pasta informada, sem os documentos já processados.
        /// </summary>
        /// <param name="folder"></param>
        public virtual void RecoveryFiles(string folder)
        {
            Log.Debug("Verificando se existem arquivos a serem recuperado.");

            try
            {
                List<string> directories = IoService.GetDirectories(folder);

                if (!directories.Any())
                {
                    Log.Debug("Não foi encontrado nenhum arquivo para ser recuperado.");
                    return;
                }

                foreach (string directory in directories)
                {
                    List<string> filesNames = IoService.GetFilesFromDirectory(directory, "xml");

                    if (!filesNames.Any())
                    {
                        Log.Debug("Não foi encontrado nenhum arquivo para ser recuperado no diretório " + directory + ", o mesmo será apagado.");

                        // Nested folders are deleted first, then the group folder itself.
                        foreach (var item in Directory.GetDirectories(directory))
                        {
                            IoService.DeleteDirectory(item);
                        }

                        IoService.DeleteDirectory(directory);
                    }
                    else
                    {
                        string groupName = Path.GetFileName(directory);

                        foreach (string fileName in filesNames)
                        {
                            string content = IoService.ReadText(fileName);
                            // Read once per file; WindowsRegistryService strips spaces from the
                            // group name before the lookup.
                            string lastDocumentProcessed = RegistryService.GetLastProcessedDocument(groupName);

                            FormatXmlData formatXmlData = new FormatXmlData(content);
                            string recovaryContent = formatXmlData.GetContentFileWithoutProcesseds(lastDocumentProcessed);

                            // The content goes back to the watched folder under the same name, and
                            // only then is the copy in the group folder deleted, so a failed write
                            // keeps the original.
                            IoService.WriteFile(folder, Path.GetFileNameWithoutExtension(fileName), "xml", recovaryContent);
                            IoService.DeleteFile(fileName);
                        }

                        // Reached only when every file of the group was rewritten; an earlier
                        // failure jumps to the catch and leaves the folder.
                        IoService.DeleteDirectory(directory);
                    }
                }
            }
            catch (Exception ex)
            {
                // One failure stops the whole pass, including folders not yet visited.
                var msg = "Erro ao tentar recuperar os arquivos. Detalhes: " + ex.FormatExceptionMsg();
                Log.Error(msg);
                EventViewer.WriteWarningOnEventViewer(msg);
            }
        }

        /// <summary>
        /// Verifica se existe algum nup após uma parada forçada e o adiciona para processamento
        /// </summary>
        /// <param name="nupFolder"></param>
        public virtual void RecoveryNupFiles(string nupFolder)
        {
            Log.Debug("Verificando se existem arquivos nups a serem recuperado.");

            try
            {
                List<string> directories = IoService.GetDirectories(nupFolder);

                if (!directories.Any())
                {
                    Log.Debug("Não foi encontrado nenhum arquivo nup para ser recuperado.");
                    return;
                }

                foreach (string directory in directories)
                {
                    List<string> filesNames = IoService.GetFilesFromDirectory(directory, "nup");

                    if (!filesNames.Any())
                    {
                        Log.Debug("Não foi encontrado nenhum arquivo nup para ser recuperado no diretório " + directory + ", o mesmo será apagado.");
                        // Unlike RecoveryFiles, only the folder itself is deleted here; nested
                        // folders are not removed first.
                        IoService.DeleteDirectory(directory);
                    }

                    else
                    {
                        List<NupFile> nupFiles = new List<NupFile>();
                        string groupName = Path.GetFileName(directory);

                        foreach (string file in filesNames)
                        {
                            var content = IoService.ReadText(file);
                            // The nup name is the file name without extension, and its grouper is
                            // the folder name.
                            var nupFile = new NupFile(Path.GetFileNameWithoutExtension(file), content);
                            nupFile.GrouperName = groupName;
                            nupFiles.Add(nupFile);
                        }
                        // A folder that has files is not deleted here. Each file is deleted only
                        // after the whole group has been read, right before queuing writes it
                        // again, so a failure leaves the files not yet queued in place.
                        for (int i = 0; i < nupFiles.Count; i++)
                        {
                            IoService.DeleteFile(filesNames[i]);
                            // Each file is queued as its own one-item list; filesNames[i] matches
                            // nupFiles[i] because both lists were built in the same order.
                            PrintProcess.AddNupFilesToProcess(new List<NupFile> { nupFiles[i] });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var msg = "Erro ao tentar recuperar os arquivos nups. Detalhes: " + ex.FormatExceptionMsg();
                Log.Error(msg);
                EventViewer.WriteWarningOnEventViewer(msg);
            }
        }
    }
}
