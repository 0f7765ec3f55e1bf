/*
 * Wraps file-system work: writing under a collision-free name, copying and moving into created
 * folders, reading after other handles release a file, and non-recursive cleanup. WriteFile asks
 * VerifyFileNameDuplicity for a free name, then hands it to WriteOrChangeFile, which creates the
 * folder and writes according to the content type. ReadBytes and ReadText wait through IsOpen with
 * no time limit, while ReadBytesFormPath waits through FileIsOpen, which gives up after four
 * attempts.
 */
using JalvaTec.eForms.Utilities.Extensions;
using JalvaTec.eForms.Utilities.Logger.Domain;
using JalvaTec.eForms.Utilities.Logger.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace JalvaTec.eForms.Utilities.IO
{
    public class IoService
    {
        public log4net.ILog Log { get; set; } = LogFactoryService.Instance.GetLogger(LogKeys.IoService);

        public virtual void WriteFile(string path, string fileName, string extension, object content)
        {
            var fileNameWithoutDuplicity = VerifyFileNameDuplicity(path, fileName, extension);
            WriteOrChangeFile(path, fileNameWithoutDuplicity, extension, content);
        }

        /// <summary>
        /// Overwrites in place; any existing content of the file is replaced.
        /// </summary>
        public virtual void WriteOrChangeFile(string path, string fileName, string extension, object content)
        {
            try
            {
                CreateFolder(path);
                string arquivo = GetFileNameWithExtension(fileName, extension);
                Log.DebugFormat("Gravando o arquivo {0} no diretório {1}", arquivo, path);

                // WriteTo copies the whole buffer regardless of the stream's Position, so a stream
                // already read to its end is still written in full.
                if (content is MemoryStream)
                {
                    MemoryStream inData = (MemoryStream)content;
                    using (var stream = new FileStream(Path.Combine(path, arquivo), FileMode.Create))
                    {
                        inData.WriteTo(stream);
                    }
                }
                else if (content is byte[])
                {
                    MemoryStream inData = new MemoryStream((byte[])content, true);
                    using (var stream = new FileStream(Path.Combine(path, arquivo), FileMode.Create))
                    {
                        inData.WriteTo(stream);
                    }
                }
                else
                {
                    // Any other content goes through StreamWriter.Write(object), which writes
                    // ToString(). A null content writes nothing and leaves an empty file, and
                    // Encoding.UTF8 puts a byte-order mark at the start.
                    using (var stream = new FileStream(Path.Combine(path, arquivo), FileMode.Create, FileAccess.Write))
                    {
                        using (var writer = new StreamWriter(stream, Encoding.UTF8))
                        {
                            writer.Write(content);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var fileNameWithExtension = GetFileNameWithExtension(fileName, extension);
                Log.ErrorFormat("Erro ao gravar o arquivo {0} no diretório {1}. Detalhes {2}", fileNameWithExtension, path, ex.FormatExceptionMsg());
                // Rethrows after logging with a bare throw, which keeps the original stack trace.
                throw;
            }
        }

        public virtual string GetFileNameWithExtension(string fileName, string extension)
        {
            return fileName + "." + extension;
        }

        public virtual string VerifyFileNameDuplicity(string path, string fileName, string extension)
        {
            // Returns the free name without its extension. With "doc.txt" and "doc(1).txt"
            // present, the loop stops at i = 2 and returns "doc(2)".
            string file = path + "\\" + fileName + "." + extension;
            int i = 0;

            while (File.Exists(file))
            {
                i++;
                file = $@"{path}\{fileName}({i}).{extension}";
            }

            return i > 0 ? $"{fileName}({i})" : fileName;
        }

        public virtual void CreateFolder(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        public virtual void CopyFile(string oldPath, string newPath, string fileName, string extension)
        {
            CreateFolder(newPath);
            // Picks a free name first, so File.Copy, which does not overwrite, finds no file at
            // the target. The extension must be passed without a dot, since this method strips
            // none.
            fileName = VerifyFileNameDuplicity(newPath, fileName, extension);
            fileName = GetFileNameWithExtension(fileName, extension);
            Log.DebugFormat("Gravando o arquivo {0} no diretório {1}", extension.ToUpper(CultureInfo.InvariantCulture), Path.Combine(newPath, fileName));
            File.Copy(oldPath, Path.Combine(newPath, fileName));
        }

        public virtual void MoveFile(string oldPath, string newPath, string fileName, string extension)
        {
            // Removes every dot, so ".pdf" and "pdf" both give "doc.pdf".
            var extensionFormat = extension.Replace(".", "");
            CreateFolder(newPath);
            fileName = VerifyFileNameDuplicity(newPath, fileName, extensionFormat);
            fileName = GetFileNameWithExtension(fileName, extensionFormat);
            File.Move(oldPath, Path.Combine(newPath, fileName));
        }

        public virtual void DeleteFile(string path)
        {
            // Calls Delete until the file is gone. An exception from File.Delete, such as the file
            // being in use, leaves the loop and reaches the caller.
            while(File.Exists(path))
            {
                File.Delete(path);
            }
        }

        public virtual void DeleteDirectory(string directory)
        {
            try
            {
                // Deletes only when the folder has no files directly inside it. Directory.Delete
                // is non-recursive, so a folder holding only subfolders throws; that case and a
                // missing folder are both caught and logged at debug level.
                if (Directory.GetFiles(directory).Length == 0)
                    Directory.Delete(directory);
            }
            catch (Exception ex)
            {
                Log.Debug("Não foi possível remover o diretório " + directory + ", pois o mesmo não está vazio. Detalhes: " + ex.FormatExceptionMsg());
            }
        }

        public virtual byte[] ReadBytes(string path)
        {
            // Returns null for a missing file, whereas ReadText returns an empty string.
            if (!File.Exists(path))
            {
                return null;
            }

            IsOpen(path);
            return File.ReadAllBytes(path);
        }

        public virtual byte[] ReadBytesFormPath(string path)
        {
            if (!File.Exists(path))
            {
                return null;
            }

            FileIsOpen(path);
            return File.ReadAllBytes(path);
        }

        public virtual string ReadText(string path)
        {
            string content = string.Empty;

            if (File.Exists(path))
            {
                IsOpen(path);
                content = File.ReadAllText(path);
            }

            return content;
        }

        public virtual bool FileExists(string filePath)
        {
            return File.Exists(filePath);
        }

        public virtual string GetBaseDirectory()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        public virtual string GetSystemDirectory()
        {
            return Environment.SystemDirectory;
        }

        public virtual void IsOpen(string strFile)
        {
            while (true)
            {
                try
                {
                    // Any IOException from moving the file onto its own path is taken as the file
                    // being busy. The move is retried every 500 ms with no limit, so a file that
                    // stays locked blocks the caller.
                    if (File.Exists(strFile))
                        File.Move(strFile, strFile);
                    return;
                }
                catch (IOException)
                {
                    Thread.Sleep(500);
                }
            }
        }

        public virtual List<string> GetDirectories(string directory)
        {
            var directories = new List<string>();

            // A missing folder gives an empty list here, while both GetFilesFromDirectory
            // overloads throw for it.
            if (Directory.Exists(directory))
                directories = Directory.GetDirectories(directory).ToList();

            return directories;
        }

        public virtual List<string> GetFilesFromDirectory(string directory, string extension)
        {
            return Directory.GetFiles(directory, "*." + extension).ToList();
        }

        public virtual List<string> GetFilesFromDirectory(string directory)
        {
            return Directory.GetFiles(directory).ToList();
        }

        public virtual void FileIsOpen(string file)
        {
            bool isOpen = true;
            int maxQtReopen = 3;
            int currentQtReopen = 0;

            // Opens with FileShare.None, so any other open handle fails the attempt. Traced:
            // failures with the counter at 0, 1 and 2 each sleep 300 ms and increment it, and the
            // fourth failure finds 3, which is not below 3, and rethrows. FileNotFoundException is
            // also an IOException, so a missing file is retried before it is thrown.
            while (isOpen)
            {
                try
                {
                    using (File.Open(file, FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                        isOpen = false;
                    }
                }
                catch (IOException ex)
                {
                    if (currentQtReopen < maxQtReopen)
                    {
                        isOpen = true;
                        currentQtReopen += 1;
                        Thread.Sleep(300);
                    }
                    else
                        throw ex;
                }
            }
        }
    }
}
