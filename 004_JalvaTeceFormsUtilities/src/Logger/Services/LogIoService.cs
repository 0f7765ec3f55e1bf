/*
 * Wraps the file-system and reflection calls that the logger setup needs, each one virtual so it
 * can be overridden.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace JalvaTec.eForms.Utilities.Logger.Services
{
    public class LogIoService
    {
        public virtual List<string> GetFilesFromDirectory(string directory, string extension)
        {
            return Directory.GetFiles(directory, $"*.{extension}").ToList();
        }

        public virtual string ExecutingLocalPath()
        {
            var executingAssembly = Assembly.GetExecutingAssembly();
            var localPathUri = new System.Uri(executingAssembly.CodeBase);
            var localPath = localPathUri.LocalPath;
            return Path.GetDirectoryName(localPath);
        }

        public virtual string GetPathRoot()
        {
            string rootDirectory = System.Environment.CurrentDirectory;
            return Path.GetPathRoot(rootDirectory);
        }

        /// <summary>
        /// Checking first makes repeated calls harmless; CreateDirectory also builds any missing
        /// parent folders.
        /// </summary>
        public virtual void CreateFolder(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        public virtual bool FileExists(string filePath)
        {
            return File.Exists(filePath);
        }

        public virtual string ReadText(string path)
        {
            if (!FileExists(path)) return string.Empty;
            return File.ReadAllText(path);
        }

        public virtual void WriteOrChangeFile(string path, string fileName, string extension, string content)
        {
            // Ensures the folder exists first, since StreamWriter does not create directories.
            CreateFolder(path);

            string fullFileName = fileName + "." + extension;
            string fullLogPath = Path.Combine(path, fullFileName);

            // StreamWriter given a path replaces any existing file and writes UTF-8 without a byte
            // order mark.
            using (StreamWriter file = new StreamWriter(fullLogPath))
            {
                file.Write(content);
            }
        }
    }
}
