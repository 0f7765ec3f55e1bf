/*
 * Compresses and extracts single files with DotNetZip, deleting the source after each operation.
 * UnzipFiles extracts each zip found in a folder into that same folder and moves any zip that
 * fails into a folder for unprocessed files. DeCompress checks every entry path against the target
 * folder before extracting anything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JalvaTec.eForms.Utilities.EventViewer;
using JalvaTec.eForms.Utilities.Extensions;
using JalvaTec.eForms.Utilities.IO;
using Ionic.Zip;

namespace JalvaTec.eForms.EPrint.Core.Services
{
    public class ZipService
    {
        public IoService IoService { get; set; }
        public EventViewerService EventViewer { get; set; }

        /// <summary>
        /// Construtor.
        /// </summary>
        public ZipService()
        {
            IoService = new IoService();
            EventViewer = new EventViewerService();
        }

        /// <summary>
        /// Compacta um arquivo e remove o original.
        /// </summary>
        /// <param name="filePath"> Caminho do arquivo a ser compactado. </param>
        /// <param name="zipFileName"> Caminho do arquivo zip a ser gerado. </param>
        public virtual void Compress(string filePath, string zipFileName)
        {
            using (ZipFile zip = new ZipFile())
            {
                // The empty directory name puts the file at the root of the archive without its
                // source folders.
                zip.AddFile(filePath, "");
                zip.Save(zipFileName);
            }

            // Runs only after Save returns, so a failed save leaves the original file.
            IoService.DeleteFile(filePath);
        }

        /// <summary>
        /// Descompacta um arquivo zip e remove o original.
        /// </summary>
        /// <param name="zipFile">Caminho do arquivo a ser descompactado e apagado.</param>
        /// <param name="path">Diretório de destino dos arquivos descompactados.</param>
        public virtual void DeCompress(string zipFile, string path)
        {
            using (ZipFile zip = ZipFile.Read(zipFile))
            {
                string baseFolder = Path.GetFullPath(string.IsNullOrEmpty(path) ? "." : path);
                // The trailing separator keeps a sibling such as C:\in2 from matching the prefix
                // C:\in.
                if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
                {
                    baseFolder += Path.DirectorySeparatorChar;
                }

                foreach (ZipEntry entry in zip)
                {
                    EnsureEntryInsideFolder(baseFolder, entry.FileName);
                }

                // Reached only when no entry resolves outside the folder; existing files are
                // overwritten without prompting.
                zip.ExtractAll(path, ExtractExistingFileAction.OverwriteSilently);
            }
            IoService.DeleteFile(zipFile);
        }

        private static void EnsureEntryInsideFolder(string baseFolder, string entryName)
        {
            // Example: base C:\in\ and entry ../x.txt resolve to C:\x.txt, which lacks the prefix,
            // so the method throws and nothing is extracted.
            string target = Path.GetFullPath(Path.Combine(baseFolder, entryName));
            if (!target.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidDataException($"A entrada {entryName} aponta para fora do diretório de destino.");
            }
        }

        public virtual void UnzipFiles(string path, string unprocessFolder)
        {
            List<string> files = IoService.GetFilesFromDirectory(path,"zip");

            foreach (var file in files)
            {
                try
                {
                    DeCompress(file, path);
                }
                catch (Exception ex)
                {
                    string message = $"Erro ao descompactar o arquivo {file}, Detalhes: {ex.FormatExceptionMsg()}";
                    EventViewer.WriteWarningOnEventViewer(message);

                    // The zip is moved under its own name only if it still exists; the failure
                    // goes to the event log and the loop continues with the next file.
                    if (IoService.FileExists(file))
                    {
                        IoService.MoveFile(file, unprocessFolder, Path.GetFileNameWithoutExtension(file), "zip");
                    }
                }
            }
        }
    }
}
